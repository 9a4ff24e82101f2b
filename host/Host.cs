// The host plays the Unity player's and the shop app's part: it builds the two scenes as their
// Unity scenes hold them, runs the player as Android, and reads the app's messages and the
// shopper's touches from standard input, one command a line, running frames between them.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Frame length for 30 frames a second; the wait command uses the same 30, so "wait 0.5" runs
	/// 15 frames of this length.
	/// </summary>
	const float FrameTime = 1f / 30f;

	/// <summary>
	/// Labels made under "body"; Child looks several of them up by name for tishiNeirong, so a name
	/// it asks for must be listed here or the lookup throws.
	/// </summary>
	static readonly string[] bodyLabels = { "shengao", "yaowei", "xiongwei", "tunwei", "tizhong", "jiankuan", "bichang", "datui", "tuichang" };
	static readonly string[] clothLabels = { "jiankuan", "xiuchang", "xiongwei", "yaowei", "kuchang" };
	static readonly string[] tieshiLabels = { "qunku1", "qunku2", "shangyi1", "shangyi2", "leixing" };
	/// <summary>
	/// Row names for the two body-panel pages; each must be a key of
	/// HumanUserControlInfo.bodyDefaultPosValue, and together the two pages use all ten of its
	/// keys.
	/// </summary>
	static readonly string[] content1Rows = { "shengao", "yaowei", "xiongwei", "tunwei", "jiankuan" };
	static readonly string[] content2Rows = { "tuichang", "bichang", "datui", "xiaotui", "tixing" };

	/// <summary>
	/// Builds the scenes once, then runs each line of standard input as a command until input ends.
	/// </summary>
	static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		// Number text formatted or parsed elsewhere without an explicit culture then uses '.'
		// decimals, the same as Num and F.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Player.Reset();
		// Set before the first scene is built, so scripts see Android from their first Awake.
		Application.platform = RuntimePlatform.Android;
		Player.RegisterScene(0, BuildFittingRoom);
		Player.RegisterScene(1, BuildRunway);
		// A prefab named "item" with a UITexture, found by that name through Resources.
		GameObject item = new GameObject("item");
		item.AddComponent<UITexture>();
		Resources.Register("item", item);
		Player.LoadScene(0);
	}

	// ---- scenes ----

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<UILabel>();
	}

	static GameObject Labels(string name, GameObject parent, string[] names)
	{
		GameObject go = Make(name, parent);
		foreach (string n in names)
			Label(n, go);
		return go;
	}

	static UILabel Child(GameObject go, string path)
	{
		// path may be nested ("shengao/countLabel") and is resolved under go; a name not yet
		// created gives null and GetComponent throws, so the rows must exist before these lookups.
		return go.transform.Find(path).GetComponent<UILabel>();
	}

	static void BuildFittingRoom()
	{
		// Scripts find objects by name, so names and nesting here follow what they look for.
		Make("UIRoot", null).AddComponent<UIManager>();

		Make("UIGrid", null).AddComponent<UIGrid>();
		GameObject bar = Make("ScrollBar", null);
		UIScrollBar scrollBar = bar.AddComponent<UIScrollBar>();
		// The bar starts at 0 with a thumb of 0.3; each change runs ScrollEvent.ValueChange by
		// reflection, with no bound parameters, so any it takes receive null.
		scrollBar.barSize = 0.3f;
		scrollBar.value = 0f;
		ScrollEvent scrollEvent = bar.AddComponent<ScrollEvent>();
		scrollEvent.uisprite = Make("Spinner", bar).AddComponent<UISprite>();
		scrollBar.onChange.Add(new EventDelegate(scrollEvent, "ValueChange"));

		// The size panel, on the UI layer, away from the figure.
		GameObject panel = Make("UI_Panel", null);
		GameObject info = Make("ClothSizeInfo", panel);
		// Layer 5 is Unity's UI layer; at z -1 the panel is in front of the background at z 2, and
		// its collider gives touches something to hit.
		info.layer = 5;
		info.transform.position = new Vector3(0.5f, 0.3f, -1f);
		info.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.4f, 0.1f);
		GameObject body = Labels("body", info, bodyLabels);
		GameObject cloth = Labels("cloth", info, clothLabels);
		GameObject tieshi = Labels("tieshi", info, tieshiLabels);
		GameObject tishi = Make("tishi", info);
		tishiNeirong advice = tishi.AddComponent<tishiNeirong>();
		advice.XTLabel = Label("xiaotui", tishi);
		// The advice script reads the body and cloth labels by these fields; the slider count
		// labels are wired at the end of the method.
		advice.SGLabel = Child(body, "shengao");
		advice.XWLabel = Child(body, "xiongwei");
		advice.YWLabel = Child(body, "yaowei");
		advice.TWLabel = Child(body, "tunwei");
		advice.TCLabel = Child(body, "tuichang");
		advice.BCLabel = Child(body, "bichang");
		advice.DTLabel = Child(body, "datui");
		advice.SYJK = Child(cloth, "jiankuan");
		advice.SYXC = Child(cloth, "xiuchang");
		advice.SYXW = Child(cloth, "xiongwei");
		advice.KZYW = Child(cloth, "yaowei");
		advice.KZKC = Child(cloth, "kuchang");
		GameObject flash = Make("Flash", info);
		Make("FlashBG", flash);
		UIFlash flashLight = Make("FlashLight", flash).AddComponent<UIFlash>();
		flashLight.startVect = new Vector3(-1f, 0f, 0f);
		flashLight.endVect = new Vector3(1f, 0f, 0f);
		flashLight.label_shangyi = Label("shangyi", flash);
		flashLight.label_shangyima = Label("shangyima", flash);
		flashLight.label_qunku = Label("qunku", flash);
		flashLight.label_qunkuma = Label("qunkuma", flash);
		// The flash's own four labels are paired with the tieshi labels shangyi1/2 and qunku1/2;
		// leixing is not wired.
		flashLight.user_label_shangyi = Child(tieshi, "shangyi1");
		flashLight.user_label_shangyima = Child(tieshi, "shangyi2");
		flashLight.user_label_qunku = Child(tieshi, "qunku1");
		flashLight.user_label_qunkuma = Child(tieshi, "qunku2");

		GameObject functions = Make("FunctionPanel", null);
		functions.AddComponent<UITypeButton>();
		// Starts at "0", the same as a new HumanUserControlInfo.clothCount.
		Label("Labelcount", Make("liulan", functions)).text = "0";
		Make("titai", functions);
		Make("tixing", functions);
		Make("tuo", functions);
		Make("backMobile", functions);
		Make("Cloth_back", null);

		GameObject canshu = Make("canshu_body", Make("Window_body", null));
		Make("save", canshu);
		GameObject content1 = Make("Content1", canshu);
		GameObject content2 = Make("Content2", canshu);
		UIBodyCanshuBtn content2Btn = content2.AddComponent<UIBodyCanshuBtn>();
		// The bar with the second page's button: its click shows Content2 and hides the bar.
		GameObject tab2 = Make("Tab2", Make("Tabs", canshu));
		// A click on Tab2 ("click Tab2", then OnClick, then this delegate) passes Tab2 and the
		// Content2 object to ShowBodyInfo.
		UIEventListener.Get(tab2).onClick = go => content2Btn.ShowBodyInfo(go, content2);
		foreach (string part in content1Rows)
			Row(part, content1);
		foreach (string part in content2Rows)
			Row(part, content2);
		// Runs after the Row loops, since these countLabel children exist only once Row has made
		// them; jiankuan and tixing have rows but no advice field.
		advice.xiongwei = Child(content1, "xiongwei/countLabel");
		advice.yaowei = Child(content1, "yaowei/countLabel");
		advice.shengao = Child(content1, "shengao/countLabel");
		advice.Tunwei = Child(content1, "tunwei/countLabel");
		advice.tuichang = Child(content2, "tuichang/countLabel");
		advice.bichang = Child(content2, "bichang/countLabel");
		advice.datui = Child(content2, "datui/countLabel");
		advice.xiaotui = Child(content2, "xiaotui/countLabel");

		// Manage's Awake adds DownLoadAssets to this object, so downloads run as coroutines here.
		Make("Manage", null).AddComponent<Manage>();
		Make("pingbi", null);

		// The room, with a background far behind the figure on the scene layer.
		GameObject room = Make("3DRoom", null);
		// GetMobile and andriodWeb share "3DRoom", the object the app's messages are sent to (for
		// example "send 3DRoom SetBodyName xiongwei").
		room.AddComponent<GetMobile>();
		andriodWeb web = room.AddComponent<andriodWeb>();
		GameObject bg = Make("Background", room);
		// At z 2 the background sits behind the figure; its 10 by 10 collider catches touches that
		// miss the figure.
		bg.layer = 10;
		bg.transform.position = new Vector3(0f, 1f, 2f);
		bg.AddComponent<MeshRenderer>();
		bg.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 0.1f);
		web.clothBg = bg;

		FingerGestures finger = Make("FingerGestures", null).AddComponent<FingerGestures>();
		GameObject sceneCam = Make("SceneCamera", null);
		sceneCam.transform.position = new Vector3(0f, 1f, -3f);
		Camera camera = sceneCam.AddComponent<Camera>();
		camera.orthographic = true;
		// An orthographic size of 1 shows 2 world units vertically, from y 0 to 2 around the
		// camera's y of 1.
		camera.orthographicSize = 1f;
		CameraOrbit orbit = sceneCam.AddComponent<CameraOrbit>();
		sceneCam.AddComponent<TBOrbit>();
		GameObject uiCam = Make("UICamera", null);
		uiCam.transform.position = new Vector3(0f, 1f, -3f);
		Camera uiCamera = uiCam.AddComponent<Camera>();
		uiCamera.orthographic = true;
		uiCamera.orthographicSize = 1f;
		// CameraOrbit gets both cameras and the gesture manager by reference.
		orbit.sceneCamera = camera;
		orbit._uiCamera = uiCamera;
		orbit.finger = finger;

		Make("Loading", null).AddComponent<UILoading>();
		GameObject tweens = Make("PlayTweens", null);
		tweens.AddComponent<UISetPlayTween>();
		// Each tween drives its own root panel; Play(true) activates it and Play(false)
		// deactivates it.
		Make("Tween1", tweens).AddComponent<UIPlayTween>().tweenTarget = Make("TipPanel1", null);
		Make("Tween2", tweens).AddComponent<UIPlayTween>().tweenTarget = Make("TipPanel2", null);
	}

	// One body-panel row: its slider, set up from the part's default measurement, and its label.
	static void Row(string part, GameObject content)
	{
		GameObject row = Make(part, content);
		GameObject slider = Make("Slider", row);
		Label("countLabel", row);
		slider.AddComponent<UISlider>();
		UISetBodySlider set = slider.AddComponent<UISetBodySlider>();
		// The dictionary indexer throws for a part not in the table.
		HumanBodySize size = HumanUserControlInfo.bodyDefaultPosValue[part];
		set.curVlaue = size.defaultValue;
		// The range is the default times the part's scale bounds: shengao 160 with 0.8 to 1.2
		// gives 128 to 192, starting at 160.
		set.minVlaue = size.defaultValue * size.minScaleValue;
		set.maxVlaue = size.defaultValue * size.maxScaleValue;
	}

	static void BuildRunway()
	{
		// Four ground points at y 0, a 2 by 3 rectangle walked in this order: (0,0,0), (0,0,3),
		// (2,0,3), (2,0,0).
		Vector3[] points = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 3f), new Vector3(2f, 0f, 3f), new Vector3(2f, 0f, 0f) };
		Transform[] paths = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			paths[i] = Make("Path" + i, null).transform;
			paths[i].position = points[i];
		}
		Make("Runway", null).AddComponent<AddTshow>().paths = paths;
		Make("CameraPoint0", null).transform.position = new Vector3(0f, 1f, -3f);
		Make("CameraPoint1", null).transform.position = new Vector3(0f, 1f, 1f);
		GameObject cam = Make("RunwayCamera", null);
		cam.transform.position = new Vector3(0f, 1f, -3f);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraMove>();
	}

	// ---- commands ----

	public static void Command(string line)
	{
		line = line.Trim();
		// Lines starting with "#" are comments; they and blank lines run no frame.
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		int space = line.IndexOf(' ');
		// The first word is the command; the rest of the line, trimmed, is its argument text.
		string name = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		try
		{
			if (name == "wait")
			{
				// Seconds become frames by rounding: "wait 1" gives 30, "wait 0.01" gives 0, a
				// negative time gives none; wait returns here, without the one extra frame other
				// commands get.
				int frames = (int)Math.Round(Num(rest) * 30f);
				for (int i = 0; i < frames; i++)
					Player.Frame(FrameTime);
				return;
			}
			Run(name, rest);
		}
		catch (FormatException)
		{
			// float.Parse and int.Parse throw this for text that is not a number, including an
			// empty argument.
			Console.WriteLine("host: bad number in: " + line);
		}
		catch (IndexOutOfRangeException)
		{
			// A words index past the end throws this, for example "tap 5".
			Console.WriteLine("host: missing arguments in: " + line);
		}
		catch (ArgumentOutOfRangeException)
		{
			// Substring with a negative length throws this: "slide 5" parses 5, then cut is -1.
			Console.WriteLine("host: missing arguments in: " + line);
		}
		// Every command other than wait runs one frame after it, even when it failed; exceptions
		// not caught above leave Command and end the program.
		Player.Frame(FrameTime);
	}

	static void Run(string name, string rest)
	{
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject go;
		switch (name)
		{
		case "send":
			go = Find(words[0]);
			if (go == null)
				return;
			// At most three pieces, so the third keeps the rest of the line with its spaces: "send
			// 3DRoom SetBodyName xiongwei" passes "xiongwei", and a JSON argument stays whole.
			string[] parts = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 3)
				go.SendMessage(words[1]);
			else
				go.SendMessage(words[1], parts[2].Trim());
			break;
		case "click":
			// The whole argument is the name or path, so it may contain spaces.
			go = Find(rest);
			if (go != null)
				go.SendMessage("OnClick");
			break;
		case "slide":
		case "scroll":
			// The value is after the last space and everything before it names the object: "slide
			// Content1/shengao/Slider 150" sets 150.
			int cut = rest.LastIndexOf(' ');
			float value = Num(rest.Substring(cut + 1));
			go = Find(rest.Substring(0, cut));
			if (go == null)
				return;
			// A UIScrollBar is assigned here as a UISlider, so scroll sets the same value property
			// through the scroll bar.
			UISlider slider = name == "slide" ? go.GetComponent<UISlider>() : go.GetComponent<UIScrollBar>();
			if (slider == null)
				Console.WriteLine("host: no " + (name == "slide" ? "UISlider" : "UIScrollBar") + " on " + go.name);
			else
				slider.value = value;
			break;
		case "tap":
			// An optional third word is parsed as an integer and defaults to 1.
			Input.BeginTouch(new Vector2(Num(words[0]), Num(words[1])), words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 1);
			break;
		case "drag":
			Input.MoveTouch(new Vector2(Num(words[0]), Num(words[1])));
			break;
		case "release":
			Input.EndTouch();
			break;
		case "prefs":
			int gap = rest.IndexOf(' ');
			// The key is the first word and the value is the rest of the line, spaces included;
			// with no value the key is set to empty.
			PlayerPrefs.SetString(gap < 0 ? rest : rest.Substring(0, gap), gap < 0 ? "" : rest.Substring(gap + 1));
			break;
		case "dump":
			if (rest.Length == 0)
			{
				foreach (GameObject root in Player.Roots)
					Dump(root.transform, 0);
			}
			else
			{
				// all is true here, so dump can reach an inactive object that GameObject.Find does
				// not return.
				go = Find(rest, true);
				if (go != null)
					Dump(go.transform, 0);
			}
			break;
		default:
			Console.WriteLine("host: unknown command " + name);
			break;
		}
	}

	static float Num(string text)
	{
		return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	// GameObject.Find; for dump (all) also an inactive object, by name or by the end of its path.
	static GameObject Find(string path, bool all = false)
	{
		GameObject go = GameObject.Find(path);
		// The roots are searched only for dump and only after GameObject.Find fails; the first
		// root with a match wins.
		for (int i = 0; go == null && all && i < Player.Roots.Count; i++)
			go = Search(Player.Roots[i].transform, Player.Roots[i].name, path);
		// A miss is printed and null returned, and each caller then does nothing.
		if (go == null)
			Console.WriteLine("host: no object " + path);
		return go;
	}

	static GameObject Search(Transform t, string at, string path)
	{
		// Matches by the object's own name, by its full path from the root, or by a tail of that
		// path: "canshu_body/Content1" matches "Window_body/canshu_body/Content1".
		if (t.name == path || at == path || at.EndsWith("/" + path))
			return t.gameObject;
		// Depth first in child order, checking a node before its children, so the first match in
		// that order is returned.
		foreach (Transform child in t)
		{
			GameObject go = Search(child, at + "/" + child.name, path);
			if (go != null)
				return go;
		}
		return null;
	}

	// ---- the screen ----

	static void Dump(Transform t, int level)
	{
		GameObject go = t.gameObject;
		StringBuilder sb = new StringBuilder();
		// Two spaces of indent for each level below the dumped object.
		sb.Append(' ', level * 2).Append(go.name);
		sb.Append(go.activeSelf ? " active" : " inactive");
		sb.Append(" pos ").Append(Vec(t.position));
		sb.Append(" scale ").Append(Vec(t.localScale));
		string rotation = Vec(t.eulerAngles);
		// Rotation is printed only when its rounded text is not all zeros, so angles within 0.005
		// of zero are left out.
		if (rotation != Vec(Vector3.zero))
			sb.Append(" rotation ").Append(rotation);
		UILabel label = go.GetComponent<UILabel>();
		if (label != null)
			sb.Append(" label \"").Append(label.text).Append('"');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null)
			sb.Append(" fill ").Append(F(sprite.fillAmount));
		SkinnedCloth cloth = go.GetComponent<SkinnedCloth>();
		if (cloth != null)
			sb.Append(cloth.enabled ? " cloth enabled" : " cloth disabled").Append(" acceleration ").Append(Vec(cloth.randomAcceleration));
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null && renderer.material != null)
		{
			Material m = renderer.material;
			if (m.shader != null)
				sb.Append(" shader ").Append(m.shader.name);
			if (m.mainTexture != null)
				sb.Append(" texture ").Append(m.mainTexture.name);
		}
		Animation anim = go.GetComponent<Animation>();
		if (anim != null)
		{
			// Every clip that is playing is listed, not just the first.
			foreach (AnimationState state in anim)
			{
				if (anim.IsPlaying(state.name))
					sb.Append(" clip ").Append(state.name);
			}
		}
		Console.WriteLine(sb.ToString());
		// Children are dumped whether or not they are active.
		foreach (Transform child in t)
			Dump(child, level + 1);
	}

	static string Vec(Vector3 v)
	{
		return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
	}

	static string F(float f)
	{
		string s = f.ToString("0.00", CultureInfo.InvariantCulture);
		// Two decimals; a small negative such as -0.004 rounds to "-0.00" and is printed as
		// "0.00", so equal positions print alike.
		return s == "-0.00" ? "0.00" : s;
	}
}
