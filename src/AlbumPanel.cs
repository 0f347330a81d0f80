/*
 * Drives an album picker: it builds one entry per album template under a scrolling root, and the
 * root's select and drag callbacks update the large cover, the lock and unlock details, a tone-arm
 * rotation and the disc spin speed. Unlocked albums open a song panel, and locked ones can be
 * bought with coins after a confirmation prompt. A shared tween handle is used to stop the
 * previous spin-speed tween before a new one starts. A first-visit tip stays shown until a start
 * button has been used.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AlbumPanel : PanelLogic {

	GameObject albumPrefab;
	GameObject down;
	GameObject up;
	ViewContentHelper albumRoot;
	RotateSelf disc;
	GameObject play;
	UIImage albumImage;
	Button coinUnlockBtn;
	Text unLockPic;
	Text unLockCoin;
	Text unLockBySongs;
	int selectedIndex;
	Image side;
	AlbumInfo selectedinfo;
	GameObject tipRoot;
	float timer;
	const float SPEED = 1f;

	public AlbumPanel() : base("AlbumPanel")
	{

	}

	protected override void OnInit()
	{
		base.OnInit();
		// Album keys are one-based, so starting at 1 shows the first album once the SelectAlbum
		// call at the end of this method runs.
		selectedIndex = 1;
		tipRoot = gameObject.FindChild("TipRoot");
		albumRoot = gameObject.FindChild<ViewContentHelper>("AlbumRoot");
		coinUnlockBtn = gameObject.FindChild<Button>("CoinUnlockBtn");
		if (coinUnlockBtn.gameObject.activeSelf)
		{
			side = gameObject.FindChild("Side").GetComponent<Image>();
		}
		unLockCoin = gameObject.FindChild<Text>("UnLockCoin");
		unLockBySongs = gameObject.FindChild<Text>("UnLockBySongs");
		albumImage = gameObject.FindChild<UIImage>("AlbumImage");
		albumPrefab = gameObject.FindChild("AlbumPrefab");
		down = gameObject.FindChild("Down");
		up = gameObject.FindChild("Up");
		disc = gameObject.FindChild<RotateSelf>("Disc");
		play = gameObject.FindChild("Play");
		Tweener temp = null;
		// The tip shows until a start button stores 1 under this key.
		if(PlayerPrefs.GetInt("AlbumTipRoot", 0) == 0)
		{
			tipRoot.gameObject.SetActive(true);
		}
		else
		{
			tipRoot.gameObject.SetActive(false);
		}
		// The root reports a zero-based child index, and adding one gives the template key, so
		// child 0 selects album 1. The arm swings to 15 degrees over 0.3 s, and only then does the
		// disc ramp from speed 0 to 5 over one second.
		albumRoot.selectAction += (index) =>
		{
			float speed = 0.0f;
			selectedIndex = index + 1;
			SelectAlbum(selectedIndex);
			play.transform.DOKill();
			play.transform.DORotate(new Vector3(0, 0, 15), 0.3f).OnComplete(() =>
			{
				// temp is shared with the drag handler, and killing it stops two speed tweens from
				// writing disc.speed at once.
				if (temp != null)
				{
					temp.Kill();
				}
				temp = DOTween.To(() => 0, (x) => speed = x, 5, 1).OnUpdate(() =>
					{
						disc.speed = speed;
					}).OnComplete(() =>
					{
						temp = null;
					});
			});
			
		};
		// Dragging reverses the selection effect: the spin falls from 5 to 0 over one second and
		// the arm swings back to -15 degrees.
		albumRoot.drugAction += () =>
		{
			float speed = 5.0f;
			if (temp != null)
			{
				temp.Kill();
			}
			temp = DOTween.To(() => 5, (x) => speed = x, 0, 1).OnUpdate(() =>
			{
				disc.speed = speed;
			}).OnComplete(() =>
			{
				temp = null;
			});

			play.transform.DOKill();
			play.transform.DORotate(new Vector3(0, 0, -15), 0.3f);
		};
		SetAlbums();
		BindButton("Back", () => 
		{
			SoundControl.Instance.PlaySound("back");
			UIManager.CreatePanel<MainPanel>(true);
			HideSelf();
			
		});
		BindButton(coinUnlockBtn, () => 
		{
			// When the price exceeds the balance, the prompt's confirm action opens the shop panel
			// with argument 1 instead of unlocking.
			if(selectedinfo.UnLockCoin > Player.main.Coin)
			{
				SystemPromopt.Show("提示", "金币不够是否充值？", () => 
				{
					UIManager.CreatePanel<ShopPanel>(true, 1);
				});
			}
			else
			{
				

				SystemPromopt.Show("提示", UtilTools.StringBuilder("是否花费", selectedinfo.UnLockCoin, "金币解锁", selectedinfo.Name, "?"), () => 
				{
					// The ID is recorded and the coins are deducted before the check below, which
					// opens the song panel only if selectedIndex is in the unlocked set.
					Player.main.unlockedAlbum.Add(selectedinfo.ID);
					Player.main.Coin -= selectedinfo.UnLockCoin;
					if (Player.main.unlockedAlbum.Contains(selectedIndex))
					{
						UIManager.CreatePanel<SongPanel>(true, selectedIndex);
						HideSelf();
					}
				});
			}
		});
		SelectAlbum(selectedIndex);

	}

	void SetAlbums()
	{
		AlbumInfo[] infos = TemplateManager.GetTemplateData<AlbumInfoData>().data;
		// Entries are added in template order, so each position in albumRoot.contants matches
		// infos[i].
		for (int i = 0; i < infos.Length; i++)
		{
			GameObject temp = GameObject.Instantiate(albumPrefab);
			temp.SetActive(true);
			temp.transform.AttachTo(albumRoot.transform);
			albumRoot.contants.Add(temp.GetComponent<ViewChild>());
			UIImage image = temp.FindChild<UIImage>("Image");
			GameObject lockObj = temp.FindChild("Lock");
			// Thumbnails append 1 to IconPath, while the large cover in SelectAlbum uses IconPath
			// alone.
			BindImage(image, UtilTools.StringBuilder("Albums/", infos[i].IconPath, 1));
			if (Player.main.unlockedAlbum.Contains(infos[i].ID))
			{
				image.isEnabled = true;
				lockObj.SetActive(false);
			}
			else
			{
				image.isEnabled = false;
				lockObj.SetActive(true);
			}
		}
		// Moving Down and Up to the ends keeps them before and after the newly instantiated
		// entries among the siblings.
		down.transform.SetAsFirstSibling();
		up.transform.SetAsLastSibling();
	}

	protected override void OnOpen(params object[] showParams)
	{
		base.OnOpen(showParams);
		// Both start buttons ignore locked albums. Otherwise they open the song panel, hide this
		// panel and set the flag that hides the tip on later inits.
		BindButton("StartBtn", ()=> 
		{
			if (Player.main.unlockedAlbum.Contains(selectedIndex))
			{
				UIManager.CreatePanel<SongPanel>(true, selectedIndex);
				HideSelf();
				SoundControl.Instance.PlaySound("btn");
				PlayerPrefs.SetInt("AlbumTipRoot", 1);
			}
		});
		BindButton("StartBtn2", () =>
		{
			if (Player.main.unlockedAlbum.Contains(selectedIndex))
			{
				UIManager.CreatePanel<SongPanel>(true, selectedIndex);
				HideSelf();
				SoundControl.Instance.PlaySound("btn");
				PlayerPrefs.SetInt("AlbumTipRoot", 1);
				
			}
		});
	}
	void SelectAlbum(int albumId)
	{
		SoundControl.Instance.PlaySound("change", 1);
		selectedinfo = TemplateManager.GetTemplateData<AlbumInfoData>().GetTemplate(albumId);
		BindImage(albumImage, UtilTools.StringBuilder("Albums/", selectedinfo.IconPath));
		if (Player.main.unlockedAlbum.Contains(albumId))
		{
			
			albumImage.isEnabled = true;
			coinUnlockBtn.gameObject.SetActive(false);
		}
		else
		{
			albumImage.isEnabled = false;
			coinUnlockBtn.gameObject.SetActive(true);
			unLockCoin.text = selectedinfo.UnLockCoin.ToString();
			string t = string.Empty;
			for(int i = 0; i < selectedinfo.needSongs.Length; i++)
			{
				// Each entry is songId:fraction. A fraction of 0.8 shows as 80, and a stored 0.801
				// shows as 81 because of CeilToInt. A song missing from songPercent reads as 0.
				string[] need = selectedinfo.needSongs[i].Split(':');
				SongInfo info = TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(UtilTools.IntParse(need[0]));
				float percent = 0;
				Player.main.songPercent.TryGetValue(info.ID, out percent);
				t += UtilTools.StringBuilder(info.Name,"完成", Mathf.CeilToInt(UtilTools.FloatParse(need[1]) * 100f), "%(当前", Mathf.CeilToInt(percent * 100), "%)", "\n");
			}
			unLockBySongs.text = t;
		}
	}
	protected override void OnClose(bool pushSelf)
	{
		
	}

	/// <summary>
	/// While the unlock button is visible, Side's alpha rises with timer from 0 toward 1 and
	/// restarts after each second, so at 0.5 s it is 0.5.
	/// </summary>
	void Update()
	{
		if (coinUnlockBtn.gameObject.activeSelf)
		{
			timer += Time.deltaTime;
			side.color = new Color(side.color.r, side.color.g, side.color.b, SPEED * timer);
			if(timer >= 1)
				timer = 0;
		}
	}
}
