/*
 * Checks the body panel end to end through Run. Measurements arriving from the app, from stored
 * preferences or from sliders each move a named row's slider, its count label and the scale of one
 * or more bones in HumanHip's bone dictionary. Most tests start the app, wait a second for the
 * figure, issue host commands and then compare bone scales and label texts. Others call UIManager
 * or ModelManage members directly and capture their console output with Printed. The numbers
 * follow one mapping: scale is the measurement over the row's default, and the slider value is
 * (scale - 0.8) / 0.4.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class BodyTests
{
	/// <summary>
	/// All three axes are compared with one value to three decimal places, because a measurement
	/// divided by its default is rarely an exact float.
	/// </summary>
	static void Near(float expected, Vector3 scale)
	{
		Assert.Equal(expected, scale.x, 3);
		Assert.Equal(expected, scale.y, 3);
		Assert.Equal(expected, scale.z, 3);
	}

	/// <summary>
	/// Each row in bodyPosDic holds its UISetBodySlider on a child named Slider.
	/// </summary>
	static UISetBodySlider Row(string part)
	{
		return UIManager.bodyPosDic[part].Find("Slider").GetComponent<UISetBodySlider>();
	}

	// What a direct call to a script prints.
	static string Printed(Action call)
	{
		// Output goes to a fresh writer only for this call. The finally puts the previous writer
		// back even if the call throws, so later Run.Commands calls keep capturing.
		TextWriter saved = Console.Out;
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		try { call(); }
		finally { Console.SetOut(saved); }
		return writer.ToString();
	}

	// Content2 hides itself a second after start; the body panel's second tab shows it again.
	static void ShowContent2()
	{
		Run.Commands("wait 0.5", "click Tab2");
	}

	[Fact]
	public void TheAppsBodyMeasurementsReshapeTheFigure()
	{
		Run.Start("wait 1");
		string printed = Run.Commands("send 3DRoom androidComeBodyInfo " + Run.File("body"));
		// The sent yaowei measurement of 70 over its default of 68 gives about 1.029 on every axis
		// of Bone019.
		Near(70f / 68f, Run.Bone("Bone019").localScale);
		Near(88f / 86f, Run.Bone("Bone013").localScale);
		Assert.Equal("70cm", Run.Label("body/yaowei"));
		Assert.Equal("M", Run.Label("tieshi/qunku2"));
		Assert.DoesNotContain("ERROR", printed);
	}

	[Fact]
	public void ASliderScalesItsPartAndShowsTheMeasurement()
	{
		Run.Start("wait 1");
		Run.Commands("slide yaowei/Slider 0.75");
		Near(1.1f, Run.Bone("Bone019").localScale);
		Assert.Equal("74.8", Run.Label("yaowei/countLabel"));
	}

	[Fact]
	public void TheSaveButtonSubmitsOneValuePerRow()
	{
		Run.Start("wait 1");
		string printed = Run.Commands("click save");
		const string call = "ExternalCall SubmitBodyInfo(";
		// If the call was never printed, IndexOf gives -1 and from ends up one short of
		// call.Length, which the next assertion catches.
		int from = printed.IndexOf(call) + call.Length;
		Assert.True(from >= call.Length, printed);
		// The JSON runs to the end of the line. Trimming it and dropping its last character
		// removes the call's closing parenthesis.
		string json = printed.Substring(from, printed.IndexOf('\n', from) - from).TrimEnd();
		JsonData body = JsonMapper.ToObject(json.Substring(0, json.Length - 1));
		// With nothing moved, each of the ten rows is submitted at its default, for example yaowei
		// 68 and tixing 60.
		Assert.Equal(10, body.Count);
		Assert.Equal("68", (string)body["yaowei"]);
		Assert.Equal("60", (string)body["tixing"]);
	}

	[Fact]
	public void TheBodyButtonOpensThePanelWithTheStoredValues()
	{
		Run.Start("wait 1");
		GameObject window = Run.Find("Window_body");
		window.SetActive(false);
		// The body file is URL-escaped into the bodyparam preference, and then the tixing button
		// is expected to reopen the hidden panel from it.
		string printed = Run.Commands("prefs bodyparam " + Uri.EscapeDataString(Run.File("body")), "click tixing");
		Assert.True(window.activeSelf);
		// 70 / 68 ≈ 1.029 gives a slider value of (1.029 - 0.8) / 0.4 ≈ 0.574.
		Assert.Equal((70f / 68f - 0.8f) / 0.4f, Row("yaowei").uislider.value, 3);
		Assert.Equal("70.0", Run.Label("yaowei/countLabel"));
		Near(70f / 68f, Run.Bone("Bone019").localScale);
		Assert.DoesNotContain("ERROR", printed);
	}

	[Fact]
	public void TheAppScalesOneNamedPart()
	{
		Run.Start("wait 1");
		Run.Commands("send 3DRoom SetBodyName yaowei", "send Manage SetHumanBodyShape 70");
		Near(70f / 68f, Run.Bone("Bone019").localScale);
	}

	// ---- public calls that nothing calls ----

	[Fact]
	public void UIGOTOShowsARegisteredPanel()
	{
		Run.Start("wait 1");
		GameObject panel = Run.Find("ClothSizeInfo");
		panel.SetActive(false);
		GameObject from = Run.Find("FunctionPanel");
		// UIGOTO takes the panel being left by ref; the test checks only that the named panel
		// becomes active.
		UIManager.UIGOTO("ClothSizeInfo", ref from);
		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void InitSliderBodyEventPutsSlidersAndFigureBack()
	{
		Run.Start("wait 1");
		ShowContent2();
		// Both sliders are pushed to opposite ends, so that the reset visibly brings each one back
		// to the middle and each bone back to 1.
		Run.Commands("slide yaowei/Slider 1", "slide tixing/Slider 0");
		UIManager.InitSliderBodyEvent();
		Assert.Equal(0.5f, Row("yaowei").uislider.value, 3);
		Assert.Equal(0.5f, Row("tixing").uislider.value, 3);
		Assert.Equal(68f, float.Parse(Run.Label("yaowei/countLabel")));
		Assert.Equal(60f, float.Parse(Run.Label("tixing/countLabel")));
		Near(1f, Run.Bone("Bone019").localScale);
		Near(1f, Run.Bone("Bone041").localScale);
	}

	[Fact]
	public void RecieveBodyInfoPutsTheEditorValuesOnTheSliders()
	{
		Run.Start("wait 1");
		// With no bodyEditorparam stored yet, RecieveBodyInfo is expected to print nothing at all.
		Assert.Empty(Printed(UIManager.RecieveBodyInfo));
		PlayerPrefs.SetString("bodyEditorparam", Run.File("body"));
		string printed = Printed(UIManager.RecieveBodyInfo);
		// On this path shengao divides by 160: 165 / 160 = 1.03125, which gives (1.03125 - 0.8) /
		// 0.4 ≈ 0.578. The app's height path divides by 176 instead.
		Assert.Equal((165f / 160f - 0.8f) / 0.4f, Row("shengao").uislider.value, 3);
		Assert.Equal("165.0", Run.Label("shengao/countLabel"));
		Near(165f / 160f, Run.Bone("Bone039").localScale);
		Assert.DoesNotContain("ERROR", printed);
	}

	[Fact]
	public void SetBodyParamSetsARowFromAMeasurement()
	{
		Run.Start("wait 1");
		// 37.4 at slider 0.75 means scale 1.1 and therefore a xiaotui default of 34, with the
		// scale landing on the left calf bone.
		UIManager.SetBodyParam(UIManager.bodyPosDic["xiaotui"], 37.4f);
		Assert.Equal(0.75f, Row("xiaotui").uislider.value, 3);
		Assert.Equal(37.4f, float.Parse(Row("xiaotui").uil.text), 3);
		Near(1.1f, Run.Bone("Bip02 L Calf").localScale);
	}

	[Fact]
	public void SetHumanBodyShapeDAZGivesTheSliderPercentage()
	{
		Run.Start("wait 1");
		// The return value is the slider position as a percentage: 74.8 / 68 = 1.1, (1.1 - 0.8) /
		// 0.4 = 0.75, which gives 75.
		Assert.Equal(75f, ModelManage.Instance.SetHumanBodyShapeDAZ("yaowei", "74.8"), 2);
	}

	[Fact]
	public void ShowBodyInfoShowsTheContentAndHidesTheButtonsParent()
	{
		// By 1.5 s Content2 has already hidden itself, so the first assertion sees it inactive.
		Run.Start("wait 1.5");
		Transform canshu = Run.Find("canshu_body").transform;
		Assert.False(canshu.Find("Content2").gameObject.activeSelf);
		Run.Commands("click Tab2");
		Assert.True(canshu.Find("Content2").gameObject.activeSelf);
		Assert.False(canshu.Find("Tabs").gameObject.activeSelf);
	}

	// ---- rules ----

	[Fact]
	public void TheSliderMapsAMeasurementToItsPositionAndMinusOneToTheStart()
	{
		Run.Start();
		UISetBodySlider waist = Run.Find("yaowei/Slider").GetComponent<UISetBodySlider>();
		waist.InitValue(74.8f);
		Assert.Equal(0.75f, waist.uislider.value, 3);
		Assert.Equal("74.8", waist.uil.text);
		// 68 × 0.8 = 54.4 gives scale 0.8, the bottom of the range, so the slider sits at 0.
		waist.InitValue(68f * 0.8f);
		Assert.Equal(0f, waist.uislider.value, 3);
		// -1 stands for no measurement: the slider goes to the middle and the label shows the
		// default, 68.
		waist.InitValue(-1);
		Assert.Equal(0.5f, waist.uislider.value, 3);
		Assert.Equal("68", waist.uil.text);
	}

	[Fact]
	public void EachPartHasItsOwnScaleRange()
	{
		Run.Start("wait 1");
		ShowContent2();
		// part, bone, scale x at slider 0, at slider 1: the part's bounds plus its offsets
		object[][] parts = {
			new object[] { "jiankuan", "Bip001 L Clavicle", 0.93f, 1.19f },
			new object[] { "xiongwei", "Bone013", 1f, 1.25f },
			new object[] { "tunwei", "Bip02 R hip", 0.7f, 1.24f },
			new object[] { "datui", "Bip02 R Thigh", 1f, 2f },
			new object[] { "tuichang", "Bip02 L Calf", 0.95f, 1.15f },
		};
		// Each row is slid to both ends. The expected x scales include each part's offsets, so the
		// ranges differ from part to part.
		foreach (object[] p in parts)
		{
			Run.Commands("slide " + p[0] + "/Slider 0");
			Assert.Equal((float)p[2], Run.Bone((string)p[1]).localScale.x, 3);
			Run.Commands("slide " + p[0] + "/Slider 1");
			Assert.Equal((float)p[3], Run.Bone((string)p[1]).localScale.x, 3);
		}
		// After tuichang is set to 1, the calf's y stays at 1, so that row scales x only.
		Assert.Equal(1f, Run.Bone("Bip02 L Calf").localScale.y, 3);
	}

	[Fact]
	public void ShoulderAndArmShareOneScale()
	{
		Run.Start("wait 1");
		ShowContent2();
		Run.Commands("slide jiankuan/Slider 1", "slide bichang/Slider 1");
		Vector3 arm = Run.Bone("Bip001 L UpperArm").localScale;
		Assert.Equal(1.19f, arm.x, 3);
		Assert.Equal(1.3f, arm.z, 3);
		// Moving jiankuan back changes the clavicle's x, yet bichang's z of 1.3 is expected to
		// remain on it.
		Run.Commands("slide jiankuan/Slider 0");
		Vector3 shoulder = Run.Bone("Bip001 R Clavicle").localScale;
		Assert.Equal(0.93f, shoulder.x, 3);
		Assert.Equal(1.3f, shoulder.z, 3);
	}

	[Fact]
	public void TheAppsHeightIsTakenOverTheDefaultPlus16()
	{
		Run.Start("wait 1");
		Run.Commands("send 3DRoom SetBodyName shengao", "send Manage SetHumanBodyShape 165");
		// 165 / 176, where 176 is the default of 160 plus 16; sending exactly 176 gives a scale of
		// 1.
		Near(165f / 176f, Run.Bone("Bone039").localScale);
		Run.Commands("send Manage SetHumanBodyShape 176");
		Near(1f, Run.Bone("Bone039").localScale);
	}

	[Fact]
	public void EmptyBodyMeasurementsAreRefused()
	{
		Run.Start("wait 1");
		andriodWeb web = Run.Find("3DRoom").GetComponent<andriodWeb>();
		// Two direct calls, with null and with empty text, and two sent messages, with null and
		// [], should each print the refusal once.
		string printed = Printed(() => { web.androidComeBodyInfo(null); web.androidComeBodyInfo(""); });
		printed += Run.Commands("send 3DRoom androidComeBodyInfo null", "send 3DRoom androidComeBodyInfo []");
		// Splitting on a string gives one more piece than there are matches. The second count
		// shows that no other error line appears.
		Assert.Equal(4, printed.Split("ERROR: 身体参数为null").Length - 1);
		Assert.Equal(4, printed.Split("ERROR").Length - 1);
		Near(1f, Run.Bone("Bone019").localScale);
		// The refused input leaves Bone019 at 1 and the yaowei label empty.
		Assert.Equal("", Run.Label("body/yaowei"));
	}
}
