// The host's scenes: Unity's scenes and art are not in the repo, so each scene's objects are built
// here in code, with what the scripts look up (tags, child objects, components) and blank
// placeholder textures, fonts and sounds where the inspector held art.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Start ()
	{
		Engine.builder = Build;
		Engine.LoadLevel ("SelectPlayerTeam");
	}

	public static void Build (string scene)
	{
		switch (scene) {
		case "SelectPlayerTeam":
			Art (Script<TeamSelection> ("TeamSelection")).shirt = Shirt ();
			Camera (new Vector3 (15.75f, 6, -20));
			break;
		case "SelectOppoTeam":
			Art (Script<OpponentSelection> ("OpponentSelection")).shirt = Shirt ();
			Camera (new Vector3 (15.75f, 6, -20));
			break;
		case "Menu":
			Menu3D menu = Art (Script<Menu3D> ("Menu"));
			menu.player = Model ("player", "untagged");
			menu.objCamera = Camera (new Vector3 (0, 1, -5));
			break;
		case "Strategy":
			Art (Script<Strategy3D> ("Strategy"));
			Camera (new Vector3 (0, 1, -5));
			break;
		case "Opponent":
			Opponent opponent = Art (Script<Opponent> ("Opponent"));
			opponent.player = Model ("player", "untagged");
			opponent.objCamera = Camera (new Vector3 (0, 1, -5));
			break;
		case "Pools":
			Art (Script<Pools> ("Pools"));
			Camera (new Vector3 (0, 1, -5));
			break;
		case "Cup":
			Art (Script<Cup> ("Cup"));
			Camera (new Vector3 (0, 1, -5));
			break;
		case "stadium1":
			Stadium ();
			break;
		default:
			throw new ArgumentException ("no such scene: " + scene);
		}
	}

	static T Script<T> (string name) where T : MonoBehaviour, new()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// Fills the art fields of a script as the inspector would: blank textures named after their
	/// field, five fonts, six title textures, 32 jerseys, silent clips.
	/// </summary>
	static T Art<T> (T script)
	{
		foreach (FieldInfo f in typeof(T).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(Texture)) {
				f.SetValue (script, new Texture (f.Name));
			} else if (f.FieldType == typeof(Texture[])) {
				int n = f.Name.StartsWith ("jerseys") ? 32 : 6;
				Texture[] t = new Texture[n];
				for (int i = 0; i < n; i++) {
					t [i] = new Texture (f.Name + i);
				}
				f.SetValue (script, t);
			} else if (f.FieldType == typeof(Font[])) {
				f.SetValue (script, new Font[] { new Font (), new Font (), new Font (), new Font (), new Font () });
			} else if (f.FieldType == typeof(AudioClip)) {
				f.SetValue (script, new AudioClip ());
			}
		}
		return script;
	}

	static Camera Camera (Vector3 position)
	{
		GameObject o = new GameObject ("Main Camera");
		o.tag = "MainCamera";
		o.transform.position = position;
		return o.AddComponent<Camera> ();
	}

	/// <summary>The shirt prefab: not in the scene itself, only instantiated.</summary>
	static GameObject Shirt ()
	{
		GameObject o = new GameObject ("shirt");
		o.AddComponent<MeshRenderer> ();
		o.AddComponent<ShirtScript> ();
		Engine.objects.Remove (o);
		return o;
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>A player model: animations and a "PM_player" mesh with jersey, body and hair materials.</summary>
	static GameObject Model (string name, string tag)
	{
		GameObject o = new GameObject (name);
		o.tag = tag;
		o.AddComponent<Animation> ();
		SkinnedMeshRenderer smr = Child (o, "PM_player").AddComponent<SkinnedMeshRenderer> ();
		smr.materials = new Material[] { new Material (), new Material (), new Material () };
		return o;
	}

	/// <summary>
	/// The match: GameManager first (its step runs before the players'), the ball, the camera, 11
	/// players a side (keeper 0), the three referees, the ground mark and the tutorial pop-up.
	/// </summary>
	static void Stadium ()
	{
		new GameObject ("GameManager").AddComponent<GameManager> ();
		GameObject ball = new GameObject ("ball");
		ball.tag = "ball";
		ball.AddComponent<Rigidbody> ().drag = 0.3f;
		ball.AddComponent<MeshRenderer> ();
		Art (ball.AddComponent<Ball> ());
		Camera (new Vector3 (0, 14, -22)).gameObject.AddComponent<CameraScript> ();
		for (int t = 0; t < 2; t++) {
			for (int i = 0; i < 11; i++) {
				GameObject o = Model ("player" + t + "_" + i, "team" + t);
				o.AddComponent<CharacterController> ();
				Child (o, "qiu").AddComponent<MeshRenderer> ();
				Player p = i == 0 ? (Player)o.AddComponent<GoalPlayer> () : o.AddComponent<FieldPlayer> ();
				p.number = i;
				p.teamindex = t;
			}
		}
		for (int i = 0; i < 3; i++) {
			GameObject r = Model ("referee" + i, "referee");
			r.AddComponent<CharacterController> ();
			Player p = i == 0 ? (Player)r.AddComponent<MainRefereePlayer> () : r.AddComponent<SideRefereePlayer> ();
			p.number = 12;
			if (i == 0) {
				Child (r, "Box01").AddComponent<MeshRenderer> ();
			}
		}
		new GameObject ("mark").AddComponent<MarkScript> ();
		GameObject popup = new GameObject ("popup");
		popup.tag = "popup";
		Art (popup.AddComponent<PopupBoxCS> ());
	}
}
