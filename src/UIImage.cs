/*
 * An Image that greys itself out by switching its own material between a colored and a grey unlit
 * shader whenever isEnabled changes. GetMaterial finds both shaders and creates that material
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[AddComponentMenu("UI/UIImage")]
public class UIImage : Image {

	Material curMaterial;
	Shader normalShader;
	Shader greyShader;

	[SerializeField]
	public bool _enable = true;

	protected override void Awake()
	{
		GetMaterial();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The material made in GetMaterial belongs to this image alone.
		Destroy(curMaterial);
	}

	public bool isEnabled
	{
		set
		{
			if(_enable != value)
			{
				_enable = value;
				GetMaterial().shader = _enable ? normalShader : greyShader;
			}
		}

		get
		{
			return _enable;
		}
	}

	Material GetMaterial()
	{
		if (greyShader == null)
		{
			greyShader = Shader.Find("Unlit/Transparent Grey");
		}

		if(normalShader == null)
		{
			normalShader = Shader.Find("Unlit/Transparent Colored");
		}
		if (curMaterial == null)
		{
			// The first material follows the serialized flag, so an image saved as disabled starts
			// grey.
			curMaterial = new Material(isEnabled ? normalShader : greyShader);
			material = curMaterial;
		}
		return material;
	}
}
