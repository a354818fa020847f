/*
 * Builds each named scene when the engine asks for it: Obj creates objects under optional parents,
 * and Add attaches components. Add also fills empty art fields, meaning public or [SerializeField]
 * fields of skin, texture, clip or material type, with named blank objects, so those fields start
 * non-null. The six level names share one layout built by Level. Any other name only logs a
 * message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// What Unity's scene and prefab files would hold: each scene's objects, children, components and
// inspector values. Skins, textures, clips and materials are blank placeholders.
public static partial class Scenes
{
	public static void Build(string sName)
	{
		switch (sName)
		{
			case "Boot":
				Add<PreMenuSetup>(Obj("PreMenuSetup", null));
				break;
			case "MainMenu":
				GameObject menu = Obj("MainMenu", null);
				MainMenu mainMenu = Add<MainMenu>(menu);
				// Five blank help screens, named HelpScreen1 to HelpScreen5.
				for (int i = 0; i < 5; i++) mainMenu.HelpScreens.Add(Blank<Texture>("HelpScreen" + (i + 1)));
				Add<AudioSource>(menu);
				mainMenu.MC = Sound();
				Add<HeroCard>(Obj("HeroCard", null));
				break;
			case "Farmlands":
			case "Ruins":
			case "Castle":
			case "Outlands":
			case "Pass":
			case "Forge":
				Level(sName);
				break;
			case "WordChecker":
				Add<WordChecker>(Obj("WordChecker", null));
				break;
			case "WordListSplitter":
				Add<WordListSplitter>(Obj("WordListSplitter", null));
				break;
			case "DefinitionFileCreator":
				Add<DefinitionFileCreator>(Obj("DefinitionFileCreator", null));
				break;
			default:
				Debug.Log("HOST : no scene named " + sName);
				break;
		}
	}

	// The sounds and music: a MusicController with an AudioSource, and a child one that loops the music.
	static MusicController Sound()
	{
		GameObject go = Obj("MusicController", null);
		Add<AudioSource>(go);
		MusicController music = Add<MusicController>(go);
		music.MusicSource = Add<AudioSource>(Obj("Music", go));
		music.MusicSource.loop = true;
		return music;
	}

	public static GameObject Obj(string sName, GameObject parent)
	{
		GameObject go = new GameObject(sName);
		// The parent is set before the other overload sets localPosition, so that position is an
		// offset from the parent.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Obj(string sName, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(sName, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// Adds a component and gives its empty art fields (skins, textures, clips, materials) blank placeholders.
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// Skips private fields that lack SerializeField, the same fields the inspector would
			// not fill.
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
			object value = f.GetValue(c);
			// Only null fields are replaced, so a value from the component's own initializer
			// stays. A field named SubmitButton gets a blank GUISkin named SubmitButton.
			if (IsArt(f.FieldType) && value == null) f.SetValue(c, Blank(f.FieldType, f.Name));
			Array array = value as Array;
			// For an array that already exists, only its null elements are filled, each named by
			// the field name plus its index. A null array stays null.
			if (array != null && IsArt(f.FieldType.GetElementType()))
			{
				for (int i = 0; i < array.Length; i++) if (array.GetValue(i) == null) array.SetValue(Blank(f.FieldType.GetElementType(), f.Name + i), i);
			}
		}
		return c;
	}

	static bool IsArt(Type t)
	{
		// Matches exact types only; Texture2D is the one subclass that is listed.
		return t == typeof(GUISkin) || t == typeof(Texture) || t == typeof(Texture2D) || t == typeof(AudioClip) || t == typeof(Material);
	}

	public static T Blank<T>(string sName) where T : UnityEngine.Object { return (T)Blank(typeof(T), sName); }

	static UnityEngine.Object Blank(Type t, string sName)
	{
		// Texture2D is created at 1×1 pixels; the other art types come from their parameterless
		// constructors.
		UnityEngine.Object o = t == typeof(Texture2D) ? new Texture2D(1, 1) : (UnityEngine.Object)Activator.CreateInstance(t);
		o.name = sName;
		return o;
	}
}
