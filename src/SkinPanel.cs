/*
 * Shows a horizontally looping strip of skins from the SkinInfoData template and lets the player
 * pick one, unlock it with coins, or make it the used skin. OnInit finds the child widgets,
 * registers the cell pool and binds the buttons; OnOpen builds the strip through InitScroll and
 * subscribes to coin changes. Each selection event from the loop scroll goes to OnScrollSelected,
 * which records the centred cell's FrameMovie and lock marker and calls SelecectSkin to set up the
 * buttons. Update polls every frame to refresh the name and coin labels, reading the skin from the
 * third child of Content. OnClose removes both subscriptions and clears the cells.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SkinPanel : PanelLogic
{
    GameObject songPrefab;
    GameObject down;
    GameObject up;
    ViewContentHelper songRoot;
    Text unlockCoin;
    Button unLockBtn;
    Button useBtn;
    GameObject skinRoot;
    GameObject skin;
    GameObject sideImage;
    public Text skinName;
    GameObject content;
    /// <summary>
    /// Set in OnInit to the panel being initialised, so other code can reach it statically.
    /// </summary>
    public static SkinPanel instance;
    Text coinText;
    /// <summary>
    /// Set only by SelecectSkin; the use and unlock buttons and OnCoinChanged all read it.
    /// </summary>
    SkinInfo selectedSkinInfo;
    SkinInfo[] skinInfos;
    FrameMovie fm;
    /// <summary>
    /// The FrameMovie now playing the run animation, so the next use can put it back to stand.
    /// </summary>
    FrameMovie lastRun;

    LoopHorizontalScrollRect loopScroll;
    /// <summary>
    /// FrameMovie of the centred cell, taken in OnScrollSelected and switched to run by the use
    /// button.
    /// </summary>
    FrameMovie currentFrameMovie;
    /// <summary>
    /// Lock marker of the centred cell, hidden after a successful unlock.
    /// </summary>
    GameObject currentUnLock;

    public SkinPanel() : base("SkinPanel")
    {
    }
    protected override void OnInit()
    {
        instance = this;
        this.content = this.gameObject.FindChild("Content");
        base.OnInit();
        this.useBtn = this.gameObject.FindChild<Button>("Use");
        this.skinRoot = this.gameObject.FindChild("SkinRoot");
        this.unlockCoin = this.gameObject.FindChild<Text>("UnlockCoin");
        this.songRoot = this.gameObject.FindChild<ViewContentHelper>("SongRoot");
        this.songPrefab = this.gameObject.FindChild("SongPrefab");
        this.sideImage = songPrefab.FindChild("Sides");
        skinName = gameObject.FindChild("SkinName").GetComponent<Text>();
        skinName.text = string.Empty;
        // Registers songPrefab as the template for the SkinRoot pool; InitScroll pops cells from
        // this pool and pushes them back when they are recycled.
        PoolManagerUtils.CreatePrefabPool(PoolManagerUtils.PoolKey.SkinRoot, songPrefab, false);
        this.loopScroll = gameObject.FindChild<LoopHorizontalScrollRect>("LoopScroll1");
        // Every selection event is routed to OnScrollSelected; OnClose removes this hook.
        this.loopScroll.onScrollSelected.AppendCalls(OnScrollSelected);
        this.down = this.gameObject.FindChild("Down");
        this.up = this.gameObject.FindChild("Up");
        this.unLockBtn = this.gameObject.FindChild<Button>("UnLock");
        this.coinText = this.gameObject.FindChild("CoinText").GetComponent<Text>();
        this.BindButton("BackBtn", delegate ()
        {
            SoundControl.Instance.PlaySound("back");
            UIManager.CreatePanel<ShopPanel>();
            HideSelf();
        }, UIBase.ButtonAniType.shake, false);
        this.BindButton(useBtn, delegate ()
        {
            SoundControl.Instance.PlaySound("btn");
            // Stores the selected ID as the used skin, then rebuilds the strip with InitScroll so
            // every cell's Sides marker and animation follow the new choice. Child 2 of Content is
            // the cell Update treats as centred.
            Player.main.UsedSkin = this.selectedSkinInfo.ID;
            this.gameObject.FindChild("Content").transform.GetChild(2).gameObject.FindChild("Sides").SetActive(true);
            InitScroll();
            useBtn.gameObject.SetActive(false);
            // The new skin runs and the previous one stands; lastRun is updated so the next use
            // knows which animation to stop.
            currentFrameMovie.AniState = AniState.run;
            if (lastRun != null)
            {
                lastRun.AniState = AniState.stand;
            }
            lastRun = currentFrameMovie;
        });

        this.BindButton(unLockBtn, delegate ()
        {
            SoundControl.Instance.PlaySound("btn");
            // If the price exceeds the balance, the prompt offers the shop on its coin tab and
            // nothing else happens. Otherwise a confirm prompt shows the price, and the unlock
            // happens only on confirm. Example: price 500 with 300 coins takes the first branch.
            if (selectedSkinInfo.UnLockCoin > Player.main.Coin)
            {
                SystemPromopt.Show("提示", "金币不够是否充值？", delegate ()
                  {
                      UIManager.CreatePanel<ShopPanel>(true, ShopPanel.ButtonType.coin);
                  }, null);
                return;
            }
            SystemPromopt.Show("提示", "是否花费" + selectedSkinInfo.UnLockCoin + "金币解锁该皮肤", delegate ()
              {
                  // Only when UnLockSkin returns true are the lock marker hidden and SelecectSkin
                  // run again, which swaps the unlock button for the use button.
                  if (Player.main.UnLockSkin(selectedSkinInfo))
                  {
                      currentUnLock.SetActive(false);
                      SelecectSkin(selectedSkinInfo);
                  }
              });
        });

    }
    /// <summary>
    /// Hides the backdrop Image of any Content child whose ScaleRoot holds no skin, such as a cell
    /// whose skin has not finished loading.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).gameObject.FindChild("ScaleRoot").transform.childCount == 0)
            {
                content.transform.GetChild(i).gameObject.FindChild("Image").SetActive(false);
            }
        }
        // The label follows Content's third child, whose name is a skinInfos index; adding 1 turns
        // it into an ID for GetSkinName. Example: a child named "14" gives GetSkinName(15). When
        // that ID-15 name comes up, the label shows ID 16's name with 6 children and ID 17's name
        // with 7 children. This overwrites the label every frame.
        if (gameObject.FindChild("Content").transform.childCount == 6 && GetSkinName(int.Parse(gameObject.FindChild("Content").transform.GetChild(2).name) + 1) == "黄金甲")
        {
            skinName.text = GetSkinName(16);
        }
        else if (gameObject.FindChild("Content").transform.childCount == 7 && GetSkinName(int.Parse(gameObject.FindChild("Content").transform.GetChild(2).name) + 1) == "黄金甲")
        {
            skinName.text = GetSkinName(17);
        }
        else
        {
            skinName.text = GetSkinName(int.Parse(gameObject.FindChild("Content").transform.GetChild(2).name) + 1);
        }

        // The coin label is refreshed every frame rather than only on coin events.
        coinText.text = Player.main.Coin.ToString();
    }
    /// <summary>
    /// Maps IDs 1 to 17 to fixed display names; any other ID returns an empty string.
    /// </summary>
    public string GetSkinName(int id)
    {
        string name = string.Empty;
        switch (id)
        {
            case 1:
                name = "经典皮肤";
                break;
            case 2:
                name = "都市达人";
                break;
            case 3:
                name = "简约休闲";
                break;
            case 4:
                name = "时尚运动";
                break;
            case 5:
                name = "不能说的秘密";
                break;
            case 6:
                name = "惊天魔盗团";
                break;
            case 7:
                name = "头文字D";
                break;
            case 8:
                name = "大灌篮";
                break;
            case 9:
                name = "好声音导师";
                break;
            case 10:
                name = "牛仔很忙";
                break;
            case 11:
                name = "范特西";
                break;
            case 12:
                name = "霍元甲";
                break;
            case 13:
                name = "青蜂侠";
                break;
            case 14:
                name = "英雄";
                break;
            case 15:
                name = "黄金甲";
                break;
            case 16:
                name = "黑色毛衣";
                break;
            case 17:
                name = "摩羯座";
                break;
            default:
                break;
        }
        return name;
    }
    /// <summary>
    /// The label starts from the used skin before the strip is built; the coin subscription is
    /// appended on each open and removed in OnClose.
    /// </summary>
    protected override void OnOpen(System.Object[] showParams)
    {
        skinName.text = GetSkinName(Player.main.UsedSkin);
        base.OnOpen(showParams);
        InitScroll();
        Player.main.coinDelegate.AppendCalls(this.OnCoinChanged);
    }
    /// <summary>
    /// Re-running SelecectSkin on a coin change keeps the price colour and the buttons in line with
    /// the new balance.
    /// </summary>
    void OnCoinChanged(params System.Object[] args)
    {
        this.SelecectSkin(this.selectedSkinInfo);
    }
    /// <summary>
    /// Sets the selection and toggles the buttons. The use button is hidden first and shown again
    /// only for an owned skin that is not the used one. An unowned skin shows the unlock button
    /// with its price, wrapped in red rich text when unaffordable. Example: price 800 with 500
    /// coins gives "&lt;color=red&gt;800&lt;/color&gt;".
    /// </summary>
    void SelecectSkin(SkinInfo info)
    {
        this.selectedSkinInfo = info;
        skinName.text = info.Name;

        SoundControl.Instance.PlaySound("change");
        useBtn.gameObject.SetActive(false);
        if (Player.main.ownedSkin.Contains(info.ID))
        {
            unLockBtn.gameObject.SetActive(false);
            useBtn.gameObject.SetActive((info.ID != Player.main.UsedSkin));
        }
        else
        {
            if (info.UnLockCoin > Player.main.Coin)
            {
                unlockCoin.text = "<color=red>" + info.UnLockCoin + "</color>";
            }
            else
            {
                unlockCoin.text = info.UnLockCoin.ToString();
            }
            unLockBtn.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Builds one songPrefab instance per skin under songRoot and loads each skin into its
    /// ScaleRoot asynchronously. The used skin runs and the others stand.
    /// </summary>
    void SetSongs()
    {
        this.skinInfos = TemplateManager.GetTemplateData<SkinInfoData>().data;
        for (int i = 0; i < skinInfos.Length; i++)
        {
            GameObject song = GameObject.Instantiate(this.songPrefab);
            song.SetActive(true);
            song.transform.AttachTo(this.songRoot.transform);
            SkinInfo item = skinInfos[i];
            // item is a per-iteration local, so each asynchronous callback sets up its own skin.
            ResourceManager.LoadGameObject(string.Format("Skin/{0}/Skin", item.SkinRoot), delegate (GameObject obj)
            {
                GameObject skin = GameObject.Instantiate(obj);
                skin.transform.AttachTo(song.FindChild<Transform>("ScaleRoot"));
                FrameMovie frameMovie = skin.GetComponent<FrameMovie>();
                frameMovie.enabled = false;
                if (item.ID == Player.main.UsedSkin)
                {
                    frameMovie.AniState = AniState.run;
                }
                else
                {
                    frameMovie.AniState = AniState.stand;
                }
            });
            this.songRoot.contants.Add(song.GetComponent<ViewChild>());
        }

        // Moves down and up to the two ends of the sibling order, with the rows between them.
        this.down.transform.SetAsFirstSibling();
        this.up.transform.SetAsLastSibling();
    }
    /// <summary>
    /// Starts the loop scroll with 21 cells. Indices 0, 1, 19 and 20 are blank padding, and indices
    /// 2 to 18 show skinInfos[index - 2], which is 17 skins. The final argument is derived from the
    /// used skin ID.
    /// </summary>
    void InitScroll()
    {
        skinInfos = TemplateManager.GetTemplateData<SkinInfoData>().data;
        LoopScrollManager.Start(this.loopScroll, 21, delegate (GameObject item, int index)
        {
            // Padding cells hide their lock, side marker, skin root and backdrop.
            if (index <= 1 || index >= 19)
            {
                item.FindChild("Lock").SetActive(false);
                item.FindChild("Sides").SetActive(false);
                item.gameObject.FindChild("ScaleRoot").SetActive(false);
                item.gameObject.FindChild("Image").SetActive(false);
            }
            else
            {
                // Stores the skinInfos index as the cell name; OnScrollSelected and Update parse
                // it back. Example: index 2 becomes "0", which is skinInfos[0].
                item.name = (index - 2).ToString();
                item.gameObject.FindChild("ScaleRoot").SetActive(true);
                item.gameObject.FindChild("Image").SetActive(true);

                SkinInfo info = skinInfos[index - 2];
                GameObject tmpObj = item;
                item.GetComponent<ViewChild>().midPoint = this.loopScroll.midPoint.gameObject;
                // The lock shows on unowned skins, and the side marker only on the used skin.
                item.FindChild("Lock").SetActive(!Player.main.ownedSkin.Contains(info.ID));
                item.FindChild("Sides").SetActive(Player.main.UsedSkin == info.ID);

                // Loads the skin asynchronously into the captured cell's ScaleRoot and hands it to
                // ViewChild as needScale. The used skin's FrameMovie becomes lastRun and runs.
                ResourceManager.LoadGameObject(string.Format("Skin/{0}/Skin", info.SkinRoot), delegate (GameObject obj)
                {
                    GameObject skin = GameObject.Instantiate(obj);
                    item.GetComponent<ViewChild>().needScale = skin;
                    skin.transform.AttachTo(tmpObj.FindChild<Transform>("ScaleRoot"));
                    FrameMovie frameMovie = skin.GetComponent<FrameMovie>();
                    if (info.ID == Player.main.UsedSkin)
                    {
                        lastRun = frameMovie;
                        frameMovie.AniState = AniState.run;
                    }
                    else
                    {
                        frameMovie.AniState = AniState.stand;

                    }
                });
            }
        },
        delegate (Transform item, int index)
        {
            // The recycle callback destroys the loaded skin before returning the cell to the pool,
            // so a reused cell starts with an empty ScaleRoot and gets just one new skin.
            if (item.FindChild<Transform>("ScaleRoot").childCount != 0)
            {
                GameObject.Destroy(item.FindChild<Transform>("ScaleRoot").GetChild(0).gameObject);
            }

            PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.SkinRoot, item.gameObject);
        },

        delegate ()
        {
            // New cells come from the pool registered in OnInit.
            return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.SkinRoot);
        }, null, Player.main.UsedSkin - 1);
    }
    /// <summary>
    /// args[0] is the selected cell's Transform; its name is parsed back into a skinInfos index.
    /// </summary>
    void OnScrollSelected(params System.Object[] args)
    {
        Transform _selectChild = (Transform)args[0];
        currentFrameMovie = _selectChild.GetComponentInChildren<FrameMovie>();
        currentUnLock = _selectChild.gameObject.FindChild("Lock");
        SelecectSkin(skinInfos[_selectChild.name.IntParse()]);
    }
    /// <summary>
    /// Unhooks the coin and selection callbacks and clears the scroll's cells.
    /// </summary>
    protected override void OnClose(bool pushSelf)
    {
        Player.main.coinDelegate.RemoveCalls(this.OnCoinChanged);
        this.loopScroll.onScrollSelected.RemoveCalls(this.OnScrollSelected);
        this.loopScroll.ClearCells();
    }
}
