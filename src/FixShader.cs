/*
 * Runs once at Start and rebinds every material on the MeshRenderer and SkinnedMeshRenderer
 * components in this object's children to the shader found by its current shader name. All
 * materials and names are gathered first into two parallel lists, then each material gets
 * Shader.Find of its own name.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 这个脚本用来解决材质丢失shader问题,
/// 将这个脚本挂到fbx下面,会在初始化的时候检测是否存在shader丢失的问题,
/// 然后解决
/// 需要注意的是:
/// 虽然防止了Max导出fbx时丢失材质问题,但是会开辟另外的内存
/// </summary>
public class FixShader : MonoBehaviour {
	List<Material> thisMaterial;
	List<string> shaders;
	// Use this for initialization
	void Start () 
	{
		//默认长度是6一般分件只有上装下装
		thisMaterial = new List<Material>(6);
		shaders = new List<string>(6);
		MeshRenderer[] renders = this.GetComponentsInChildren<MeshRenderer>();
		int renderLength =  renders.Length;
		for(int i= 0;i < renderLength;++i)
		{
			int materialLength = renders[i].materials.Length;
			for(int j = 0;j <materialLength;++j)
			{
				Material mat = renders[i].materials[j];
				thisMaterial.Add(mat);
				shaders.Add(mat.shader.name);
			}
		}
		
		SkinnedMeshRenderer[] skins = this.GetComponentsInChildren<SkinnedMeshRenderer>();
		renderLength = skins.Length;
		for(int i = 0;i < renderLength;++i)
		{
			int materialLength = skins[i].materials.Length;
			for(int j = 0;j<materialLength;++j)
			{
				Material mat = skins[i].materials[j];
				thisMaterial.Add(mat);
				shaders.Add(mat.shader.name);
			}
		}
		// Index i lines up in both lists because each material was added together with its name.
		for(int i = 0;i<thisMaterial.Count;++i)
		{
			thisMaterial[i].shader = Shader.Find(shaders[i]);
		}
	}
}
