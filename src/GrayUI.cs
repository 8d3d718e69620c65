/*
 * Greys out a list of images by setting their material to one built from the gray UI shader.
 * Turning it off assigns a null material, so the images draw with their default again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GrayUI : MonoBehaviour
{
	public void SetGrayMaterial(bool is_on)
	{
		if (this.grayShaderImageList != null)
		{
			Material material = (!is_on) ? null : this.grayMaterial;
			int count = this.grayShaderImageList.Count;
			for (int i = 0; i < count; i++)
			{
				if (null != this.grayShaderImageList[i])
				{
					this.grayShaderImageList[i].material = material;
				}
			}
		}
	}

	private void InitGrayMaterial()
	{
		if (this.grayShaderImageList != null && null == this.grayMaterial)
		{
			Shader shader = Shader.Find("M3/UI/GrayUI");
			if (null != shader)
			{
				this.grayMaterial = new Material(shader);
			}
		}
	}

	private void Awake()
	{
		this.InitGrayMaterial();
	}

	private const string SHADER_GRAY_UI = "M3/UI/GrayUI";

	public Material grayMaterial;

	public List<Image> grayShaderImageList;
}
