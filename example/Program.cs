// The start: does Unity's part (the SoundManager prefab, the objects of the three scenes, the frame
// loop), reads the player's lines from standard input and prints what a player sees and hears.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// A button's wiring: a click sends the method to the target, as NGUI does.
public class Click : MonoBehaviour {
	/// <summary>
	/// Set by Game.Button; with no target given it is the button's own object, so a
	/// StageSelectButton receives its own click.
	/// </summary>
	public GameObject target;
	public string method;
}

public static class Game {
	public static void Main() {
		Start();
		Console.WriteLine(State());
		// Stops at the end of input or once Application.Quit has set PlayerLoop.quit; every line
		// is answered with the state after it.
		for (string line; !PlayerLoop.quit && (line = Console.ReadLine()) != null; ) {
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>
	/// First object of that name in the scene list, or null; the prefab and objects of unloaded
	/// scenes are not in that list.
	/// </summary>
	public static GameObject Find(string name) => PlayerLoop.objects.Find(g => g.name == name);

	private static GameObject Make(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	private static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

	private static T Button<T>(string name, Component target, string method, Transform parent = null) where T : Component, new() {
		Click click = Add<Click>(name, parent);
		click.target = target?.gameObject ?? click.gameObject;
		click.method = method;
		return click.gameObject.AddComponent<T>();
	}

	private static FadeManager Fade() {
		FadeManager fade = Add<FadeManager>("Fade");
		fade.cover = fade.gameObject.AddComponent<UIWidget>();
		return fade;
	}

	/// <summary>
	/// Ten children named 0 to 9; State reports the index of the first active one, or -1 when none
	/// is active.
	/// </summary>
	private static Number Digits(string name) {
		Number number = Add<Number>(name);
		number.numberObjects = Enumerable.Range(0, 10).Select(i => Make(i.ToString(), number.transform)).ToArray();
		return number;
	}

	private static AudioClip[] Clips(Type names) => Enum.GetNames(names).Select(n => new AudioClip { name = n }).ToArray();

	public static void Start() {
		SoundManager sound = Add<SoundManager>("SoundManager");
		sound.bgmPlayer = sound.gameObject.AddComponent<AudioSource>();
		sound.sePlayers = new[] { 1, 2, 3 }.Select(i => sound.gameObject.AddComponent<AudioSource>()).ToArray();
		sound.bgmClips = Clips(typeof(SoundManager.BGM));
		sound.seClips = Clips(typeof(SoundManager.SE));
		// Registering it as a prefab takes it off the scene list, so it gets no Awake, Start or
		// Update and no State entry.
		Resources.Add("SoundManager", sound.gameObject);
		// The first scene load drops it from the scene list, since nothing marks it kept; the
		// stage buttons only hold the reference.
		GameObject stamp = new GameObject("ClearStamp");
		// Read once from the embedded resource and handed to every GameScene build as a new
		// TextAsset.
		string data = new StreamReader(typeof(Game).Assembly.GetManifestResourceStream("StageData")).ReadToEnd();

		// Each builder runs inside PlayerLoop.Frame right after the old objects are dropped; the
		// Awake and Start of what it makes come in the next frame.
		PlayerLoop.scenes["TitleScene"] = () => {
			// The fade's Start comes first, so it must not read its flag there.
			FadeManager fade = Fade();
			TitleManager title = Add<TitleManager>("Title");
			title.fadeManager = fade;
			title.uiCamera = Add<UICamera>("UICamera");
			Button<UIButton>("StageSelect", title, "OnPressStageSelect");
			title.soundOnButton = Button<UIButton>("SoundOn", title, "OnPressSound");
			title.soundOffButton = Button<UIButton>("SoundOff", title, "OnPressSound");
		};
		PlayerLoop.scenes["StageSelectScene"] = () => {
			StageSelectManager select = Add<StageSelectManager>("StageSelect");
			select.fadeManager = Fade();
			select.uiCamera = Add<UICamera>("UICamera");
			select.scrollBar = Add<UIScrollBar>("ScrollBar");
			select.centerOnChild = Add<UICenterOnChild>("Grid");
			select.rightButton = Button<UIButton>("Right", select, "OnPressRight");
			select.leftButton = Button<UIButton>("Left", select, "OnPressLeft");
			for (int i = 1; i <= StaticParameter.STAGE_NUM; i++) {
				StageSelectButton button = Button<StageSelectButton>("Stage" + i, null, "OnPressButton", select.centerOnChild.transform);
				button.stageId = i;
				button.manager = select;
				button.clearStamp = stamp;
			}
		};
		PlayerLoop.scenes["GameScene"] = () => {
			StageManager stage = Add<StageManager>("Stage");
			stage.stageDataParent = Make("StageData").transform;
			stage.stageDataText = new TextAsset { text = data };
			stage.stageIdDisp1 = Digits("StageId1");
			stage.stageIdDisp2 = Digits("StageId2");
			for (int i = 0; i < StageManager.CAT_NUM; i++) {
				stage.restDisp[i] = Digits("Rest" + i);
			}
			MoveWindow window = Add<MoveWindow>("Window");
			window.transform.localPosition = window.offPosition = new Vector3(0, -600, 0);
			Add<Rigidbody>("Body").gameObject.AddComponent<Sleepless>();
		};
		Application.LoadLevel("TitleScene");
		// LoadLevel only records the scene: Frame(0) builds the title with no time passing, and
		// Frame(1/60f) runs its Awake, Start and first Update before the first state is printed.
		PlayerLoop.Frame(0);
		PlayerLoop.Frame(1 / 60f);
	}

	public static string Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string said = "";
		switch (w.FirstOrDefault()) {
			case "click":
				GameObject button = Find(w[1]);
				// Ignored while the camera's mask is 0 or the UIButton is disabled; a button
				// without a UIButton, such as a stage button, gives null here, which passes. A
				// click runs no frame.
				if (Find("UICamera").GetComponent<UICamera>().eventReceiverMask != 0 && button.GetComponent<UIButton>()?.isEnabled != false) {
					Click click = button.GetComponent<Click>();
					click.target.SendMessage(click.method);
				}
				break;
			case "key":
				// The key counts for one frame only, since Frame resets it to None.
				PlayerLoop.key = Enum.Parse<KeyCode>(w[1]);
				PlayerLoop.Frame(1 / 60f);
				break;
			case "wait":
				// Seconds become 60 frames each, rounded: wait 0.2 is 12 frames, wait 0 none.
				for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0 && !PlayerLoop.quit; i--) {
					PlayerLoop.Frame(1 / 60f);
				}
				break;
			case "call":
				// Void methods return null, so they add no line.
				said = Call(w) is object r ? "returned " + r + "\n" : "";
				break;
		}
		return said + State();
	}

	// NAME: an object or a class, then fields or properties after dots.
	private static object Call(string[] w) {
		string[] path = w[1].Split('.');
		// The first component of the named object that has the method; when no object of that name
		// has one, the name is taken as a class and its static members are used.
		object o = Find(path[0])?.components.Find(c => c.GetType().GetMethod(w[2], PlayerLoop.All) != null);
		Type type = o?.GetType() ?? Type.GetType(path[0]) ?? Type.GetType("UnityEngine." + path[0]);
		foreach (string member in path.Skip(1)) {
			o = type.InvokeMember(member, BindingFlags.GetField | BindingFlags.GetProperty | PlayerLoop.All, null, o, null);
			type = o.GetType();
		}
		MethodInfo m = type.GetMethod(w[2], PlayerLoop.All);
		// Arguments are read by parameter type, enums by name and the rest through ChangeType, so
		// PlayBGM TITLE False gives the TITLE value and false.
		return m.Invoke(o, m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, w[i + 3]) : Convert.ChangeType(w[i + 3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
	}

	/// <summary>
	/// Scene name first, then an entry per listed component of active objects in list order; a
	/// stage button shows only while some object is its child.
	/// </summary>
	public static string State() => string.Join(" | ", PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Select(c => c switch {
		SoundManager m => $"bgm {m.bgmPlayer.clip?.name} {(m.bgmPlayer.isPlaying ? "playing" : "stopped")} at {m.bgmPlayer.volume}, se at {m.sePlayers[0].volume}"
			+ string.Concat(m.sePlayers.Where(p => p.isPlaying).Select(p => " " + p.clip.name)),
		UIWidget cover => $"cover {cover.alpha:0.##}",
		UIButton b => g.name + (b.isEnabled ? " enabled" : " disabled"),
		UIScrollBar bar => $"scroll {bar.scrollValue:0.##}",
		StageSelectButton b when PlayerLoop.objects.Any(o => o.transform.parent == g.transform) => "stamp " + b.stageId,
		Number n => g.name + " " + Array.FindIndex(n.numberObjects, d => d.active),
		MoveWindow => g.name + " at " + g.transform.localPosition,
		Rigidbody r => g.name + (r.IsSleeping() ? " asleep" : " awake"),
		_ => null
	})).Where(s => s != null).Prepend(PlayerLoop.scene));
}
