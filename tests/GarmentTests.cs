/*
 * Checks browsing and wearing garments through Run. A goods list sent to UIRoot builds thumbnails
 * in UIGrid, each named by its model URL, so "click" followed by that URL wears or removes that
 * garment. Worn garments are expected under HumanModel; each change is reported in an ExternalCall
 * CurClothState line and updates the count label. Model URLs are answered from the served folder
 * under api.shop.example. Helpers build the command strings and read back worn objects, shaders,
 * the count and the scroll spinner.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Browsing and trying on garments.
public class GarmentTests
{
	/// <summary>
	/// Every model URL starts with this prefix. Thumbnails are named by the full URL, so Run.Find
	/// and click both take it whole.
	/// </summary>
	const string Models = "http://api.shop.example/models/";

	/// <summary>
	/// The list file's text goes straight into the command as the message argument.
	/// </summary>
	static string Load(string list) { return "send UIRoot UILoadPic " + Run.File(list); }
	static string Wear(string model) { return "click " + Models + model; }

	/// <summary>The figure loaded and the first list's four thumbnails shown, then the commands.</summary>
	static string Browse(params string[] commands)
	{
		Run.Start("wait 1", Load("goods"), "wait 1");
		return Run.Commands(commands);
	}

	static GameObject Worn(string name) { return Run.Find("HumanModel/" + name); }
	static bool Shown(string piece) { return HumanUserControlInfo.humanObj.transform.Find(piece).gameObject.activeSelf; }
	static Shader ShaderOf(string path) { return Run.Find(path).GetComponent<Renderer>().material.shader; }
	static string Count() { return Run.Label("FunctionPanel/liulan/Labelcount"); }
	static float Spinner() { return Run.Find("ScrollBar/Spinner").GetComponent<UISprite>().fillAmount; }
	/// <summary>
	/// The first SkinnedCloth found under the garment stands for the whole garment.
	/// </summary>
	static Vector3 Shake(string garment) { return Worn(garment).GetComponentsInChildren<SkinnedCloth>()[0].randomAcceleration; }

	static int Times(string text, string part)
	{
		int n = 0;
		// Each search restarts one character after the last match, so overlapping matches count
		// too: "aa" in "aaa" gives 2.
		for (int at = text.IndexOf(part); at >= 0; at = text.IndexOf(part, at + 1))
			n++;
		return n;
	}

	[Fact]
	public void BrowsingShowsTheThumbnailsAndTheListEndAsksForMore()
	{
		Run.Start("wait 1");
		Assert.Contains("ExternalCall BrowesCloths()", Run.Commands("click liulan"));
		Run.Commands(Load("goods"), "wait 1");
		Transform grid = Run.Find("UIGrid").transform;
		Assert.Equal(4, grid.childCount);
		string[] ids = { "1001", "1002", "1003", "1004" };
		for (int i = 0; i < 4; i++)
		{
			Transform thumb = grid.GetChild(i);
			Assert.Equal(ids[i], thumb.GetComponent<UIPictureInfo>().goods_id);
			Assert.Equal(thumb.name, thumb.GetComponent<UIPictureInfo>().mod_url);
			// Thumbnails are laid out in list order, 200 apart in x: 0, 200, 400, 600.
			Assert.Equal(200f * i, thumb.localPosition.x);
		}
		// Scrolling the bar to its end asks the host for the next list.
		Assert.Contains("ExternalCall SendRequestPic()", Run.Commands("scroll ScrollBar 1", "wait 0.2"));
		float fill = Spinner();
		Run.Commands("wait 0.2");
		// Two reads 0.2 s apart must show a partial fill that changes, which means the spinner is
		// moving, not sitting full or empty.
		Assert.InRange(fill, 0.01f, 0.99f);
		Assert.NotEqual(fill, Spinner());
	}

	[Fact]
	public void ClickingAThumbnailWearsTheGarmentAndASecondClickTakesItOff()
	{
		string printed = Browse(Wear("top_a01"), "wait 0.1");
		Assert.Same(HumanUserControlInfo.humanObj.transform, Worn("top_a01").transform.parent);
		Transform bodySpine = Run.Bone("Bip001 Spine");
		// A bone named like the body's spine, found under it, is expected to share its position,
		// so the garment's skeleton follows the figure's.
		Assert.Equal(bodySpine.position, bodySpine.Find("Bip001 Spine").position);
		Assert.Equal("Cartoon/Cloth/CutOut", ShaderOf("HumanModel/top_a01/top_a01 mesh").name);
		Assert.Equal("1", Count());
		// Wearing the top reports 1, 1 with type shangyi and goods id 1001, and hides the neiyi
		// piece. The second click reverses all three.
		Assert.Contains("ExternalCall CurClothState(1, 1, shangyi, 1001)", printed);
		Assert.False(Shown("neiyi"));

		printed = Run.Commands(Wear("top_a01"), "wait 0.1");
		Assert.Null(Worn("top_a01"));
		Assert.Contains("ExternalCall CurClothState(0, 0, shangyi, 1001)", printed);
		Assert.Equal("0", Count());
		Assert.True(Shown("neiyi"));
	}

	[Fact]
	public void AGarmentFromTheAppBeforeTheFigureLoadsIsWornOnceItLoads()
	{
		// The garment arrives before any wait, while no HumanModel exists yet. It is expected to
		// be kept and worn once the figure loads a second later.
		Run.Start("send 3DRoom androidComing " + Run.File("single_goods"));
		Assert.Null(Run.Find("HumanModel"));
		string printed = Run.Commands("wait 1");
		Assert.NotNull(Worn("trousers_b01"));
		Assert.Contains("ExternalCall CurClothState(1, 1, kuzi, 1002)", printed);
	}

	[Fact]
	public void UndressingTakesEveryGarmentOff()
	{
		Browse(Wear("top_a01"), Wear("trousers_b01"), "wait 0.1", "click tuo");
		Assert.Null(Worn("top_a01"));
		Assert.Null(Worn("trousers_b01"));
		Assert.Equal("0", Count());

		Run.Commands(Wear("top_a01"), Wear("trousers_b01"), "wait 0.1");
		// ClearClothCount reports a single line: state 2 and -10, an empty type, and the ids
		// joined by a comma.
		string printed = Run.Commands("send Manage ClearClothCount");
		Assert.Null(Worn("top_a01"));
		Assert.Null(Worn("trousers_b01"));
		Assert.Equal("0", Count());
		Assert.Contains("ExternalCall CurClothState(2, -10, , 1001,1002)", printed);
	}

	[Fact]
	public void TheAppShowsAnUnderwearPiece()
	{
		Browse(Wear("top_a01"), "wait 0.1", "send Manage HumanUnderWear neiyi");
		Assert.True(Shown("neiyi"));
	}

	[Fact]
	public void TheBackButtonReturnsToTheApp()
	{
		Assert.Contains("ExternalCall BackMobile()", Run.Start("wait 1", "click backMobile"));
	}

	[Fact]
	public void TheAppSetsTheBackgroundImage()
	{
		string url = "http://api.shop.example/images/top_a01.png";
		Run.Start("wait 1", "send 3DRoom mobileWebBgTextrue " + url);
		// Each downloaded texture is named after its URL, so the name shows which image is on the
		// background.
		Assert.Equal(url, Run.Find("Background").GetComponent<MeshRenderer>().material.mainTexture.name);
		// The missing image answers 404, and both the background and SendScript.bgTexture keep the
		// previous image.
		Run.Commands("send 3DRoom mobileWebBgTextrue http://api.shop.example/images/missing.png");
		Assert.Equal(url, Run.Find("Background").GetComponent<MeshRenderer>().material.mainTexture.name);
		Assert.Equal(url, SendScript.bgTexture.name);
	}

	[Fact]
	public void AWornGarmentsClothShakesForFourSeconds()
	{
		Browse(Wear("top_a01"), "wait 0.1");
		Assert.True(Worn("top_a01").GetComponentsInChildren<SkinnedCloth>()[0].enabled);
		Assert.Equal(new Vector3(1f, 0f, 1f), Shake("top_a01"));
		// Worn at 0.1 s, the garment is still shaking at 3.8 s and at rest at 4.1 s, so the
		// shaking stops somewhere in that span.
		Run.Commands("wait 3.7");
		Assert.Equal(new Vector3(1f, 0f, 1f), Shake("top_a01"));
		Run.Commands("wait 0.3");
		Assert.Equal(Vector3.zero, Shake("top_a01"));
	}

	[Fact]
	public void TheFiguresShadersAreTheBuildsOnes()
	{
		Run.Start("wait 1");
		GameObject human = Run.Find("HumanModel");
		Assert.NotNull(human.GetComponent<FixShader>());
		Renderer[] renderers = human.GetComponentsInChildren<Renderer>();
		Assert.NotEmpty(renderers);
		foreach (Renderer r in renderers)
			Assert.Same(Shader.Find("Standard"), r.material.shader);
	}

	// ---- public calls that nothing calls ----

	[Fact]
	public void SearchBonesFindsTheSixteenBodyBonesInOrderAndNamesThem()
	{
		Run.Start("wait 1");
		string[] names = { "Bone039", "Bone013", "Bone015", "Bip001 L Clavicle", "Bip001 R Clavicle", "Bip001 L UpperArm",
			"Bip001 R UpperArm", "Bone019", "Bip002 R Forearm", "Bone041", "Bip02 R hip", "Bip02 L hip", "Bip02 R Thigh",
			"Bip02 R Calf", "Bip02 L Thigh", "Bip02 L Calf" };
		// SearchBones is added by hand to the loaded figure, and it must return the 16 bones in
		// exactly the listed order.
		SearchBones search = HumanUserControlInfo.humanObj.AddComponent<SearchBones>();
		Transform[] bones = search.GetBoneTranArr(HumanUserControlInfo.humanObj.transform);
		Dictionary<string, Transform> dic = search.GetBoneDic(bones);
		Assert.Equal(names.Length, bones.Length);
		Assert.Equal(names.Length, dic.Count);
		for (int i = 0; i < names.Length; i++)
		{
			Assert.Same(Run.Bone(names[i]), bones[i]);
			Assert.Same(bones[i], dic[names[i]]);
		}
	}

	[Fact]
	public void DeletingThumbnailsRemovesThemAndLaysTheGridOutAgain()
	{
		Browse();
		Transform grid = Run.Find("UIGrid").transform;
		// Removing index 1, trousers_b01, closes the gap: the later thumbnails move up to 200 and
		// 400. Calling it with no argument then empties the grid.
		UIClothLoad.DeleteLoadedPicObj(1);
		Assert.Equal(3, grid.childCount);
		Assert.Null(Run.Find(Models + "trousers_b01"));
		Assert.Equal(200f, Run.Find(Models + "cloak001").transform.localPosition.x);
		Assert.Equal(400f, Run.Find(Models + "hair_01").transform.localPosition.x);
		UIClothLoad.DeleteLoadedPicObj();
		Assert.Equal(0, grid.childCount);
	}

	// ---- rules ----

	[Fact]
	public void AGarmentOfAWornTypeReplacesItAndTheReplacedOneCanBeWornAgain()
	{
		// goods2 brings top_a02, goods id 1005, which has the same shangyi type as the worn
		// top_a01.
		Browse(Wear("top_a01"), "wait 0.1", Load("goods2"), "wait 1");
		string printed = Run.Commands(Wear("top_a02"), "wait 0.1");
		// The replaced top is reported as taken off and the new one as worn. The count stays at 1
		// and neiyi stays hidden.
		Assert.Contains("ExternalCall CurClothState(0, 0, shangyi, 1001)", printed);
		Assert.Contains("ExternalCall CurClothState(1, 1, shangyi, 1005)", printed);
		Assert.Null(Worn("top_a01"));
		Assert.NotNull(Worn("top_a02"));
		Assert.Equal("1", Count());
		Assert.False(Shown("neiyi"));

		// top_a01's thumbnail can still be clicked after goods2 loads, and wearing it swaps
		// top_a02 back out.
		printed = Run.Commands(Wear("top_a01"), "wait 0.1");
		Assert.Contains("ExternalCall CurClothState(1, 1, shangyi, 1001)", printed);
		Assert.NotNull(Worn("top_a01"));
		Assert.Null(Worn("top_a02"));
	}

	[Fact]
	public void TheCloakAndTheHairGetTheirOwnShadersAndTheFaceKeepsItsOwn()
	{
		Browse(Wear("cloak001"), Wear("hair_01"), "wait 0.1");
		Assert.Equal("Cartoon/Cloth/CutOutUV", ShaderOf("HumanModel/cloak001/cloak001 mesh").name);
		// The hair is expected under an object named shtf beside a face, and only the hair mesh's
		// shader changes.
		Assert.NotNull(Worn("shtf"));
		Assert.Equal("Cartoon/Cloth/HairAttach_alphatest", ShaderOf("HumanModel/shtf/hair_01 mesh").name);
		Assert.Equal("Standard", ShaderOf("HumanModel/shtf/face").name);
	}

	[Fact]
	public void TheClothCountNeverGoesBelowZero()
	{
		Run.Start("wait 1");
		// 1 then -3 would make -2; the count and its label stop at 0.
		UIManager.ShowClothCount(1);
		UIManager.ShowClothCount(-3);
		Assert.Equal(0, HumanUserControlInfo.clothCount);
		Assert.Equal("0", Count());
	}

	[Fact]
	public void TheListEndAsksOnceUntilTheNextListComes()
	{
		Browse();
		UIScrollBar bar = Run.Find("ScrollBar").GetComponent<UIScrollBar>();
		// The cloth count, not the thumbnails, is involved here: barSize alone decides whether
		// reaching the end asks for more.
		bar.barSize = 0.5f;	// a short list: nothing more to ask for
		Assert.DoesNotContain("SendRequestPic", Run.Commands("scroll ScrollBar 1", "scroll ScrollBar 0.5"));
		bar.barSize = 0.3f;
		// End, middle, end again: only the first arrival asks, because the request stays blocked
		// until a new list comes.
		string printed = Run.Commands("scroll ScrollBar 1", "scroll ScrollBar 0.5", "scroll ScrollBar 1");
		Assert.Equal(1, Times(printed, "SendRequestPic"));

		Run.Commands(Load("goods2"), "wait 0.2");
		// A new list resets the spinner to 0 and allows exactly one more request.
		Assert.Equal(0f, Spinner());
		printed = Run.Commands("scroll ScrollBar 0.5", "scroll ScrollBar 1");
		Assert.Equal(1, Times(printed, "SendRequestPic"));
	}
}
