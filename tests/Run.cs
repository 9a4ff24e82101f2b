// Drives the program in this process as the host does (its scenes, commands and frames), and reads
// what the scripts printed. The tests share the engine, so they run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Run
{
	public static readonly string Web = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/web"));
	static StringWriter output;

	/// <summary>A new start of the app, as a new process would have it, then the commands.</summary>
	public static string Start(params string[] commands) { return StartServedFrom(Web, commands); }

	/// <summary>The same with the shop's server in another folder.</summary>
	public static string StartServedFrom(string web, params string[] commands)
	{
		Environment.SetEnvironmentVariable("WWW_ROOT", web);
		HumanUserControlInfo.clothCount = 0;
		HumanUserControlInfo.info = new HumanInfo();
		SendScript.clothType = new ClothType();
		SendScript.bgTexture = null;
		ScrollEvent.isSend = true;
		CameraOrbit.curControl = CameraOrbit.CONTROL.SCENE;
		output = new StringWriter();
		Console.SetOut(output);
		Host.Start();
		return Commands(commands);
	}

	/// <summary>More commands; what they printed.</summary>
	public static string Commands(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Host.Command(command);
		return output.ToString().Substring(from);
	}

	public static GameObject Find(string path) { return GameObject.Find(path); }
	public static Transform Bone(string name) { return HumanHip.instance.hipBoneDic[name]; }
	public static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
	public static string File(string name) { return System.IO.File.ReadAllText(Path.Combine(Web, "api.shop.example", name)); }
}
