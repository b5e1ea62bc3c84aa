/*
 * Builds a scene of config, asset, animation, texture and cached objects, then drives it with
 * Awake, Start and four Update rounds before reading any result. Fields that the scripts read in
 * Awake or Start are set before those rounds. Afterwards it prints what the scripts left behind.
 * It saves and reloads the current config as XML, runs the two encryption coroutines one after the
 * other, and shows the text and time helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

// Plays the engine's part for the scripts: builds a scene, sends Awake, Start and a few frames of
// Update to every live object, runs coroutines, and prints what each step gave back.
public class Program
{
	/// <summary>
	/// FindObjectsOfType returns an array of the objects live at the time of the call, so an object
	/// made while the messages run is not reached in this round.
	/// </summary>
	static void SendToAll(string methodName)
	{
		foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			gameObject.SendMessage(methodName);
		}
	}

	// Resumes the coroutine once a frame until it ends.
	static void RunCoroutine(IEnumerator routine)
	{
		// Each MoveNext runs the routine up to its next yield. The yielded value is never read,
		// and the 16 ms sleep only paces the steps like frames.
		while (routine.MoveNext())
		{
			Thread.Sleep(16);
		}
	}

	/// <summary>
	/// Setting transform.parent adds the child to the parent's children list, which searches
	/// through children follow. The clip only gives the Animation one state named stateName, which
	/// starts disabled.
	/// </summary>
	static Animation AddAnimatedChild(GameObject parent, string name, string stateName)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		Animation animation = child.AddComponent<Animation>();
		animation.AddClip(new AnimationClip(), stateName);
		return animation;
	}

	static void Main()
	{
		AppConfigController configController = new GameObject("AppConfig").AddComponent<AppConfigController>();
		configController.appConfigs = new AppConfig[]
		{
			new AppConfig { bundleID = "com.example.game.ios", version = "1.0", platform = Platform.IOS },
			new AppConfig { bundleID = "com.example.game.android", version = "1.1", platform = Platform.Android }
		};
		// This matches the second entry, so the printout shows the Android config, version 1.1.
		configController.currentBundleID = "com.example.game.android";

		CommonAssetManager firstAssets = new GameObject("CommonAssets").AddComponent<CommonAssetManager>();

		AnimationController animationController = new GameObject("Hero").AddComponent<AnimationController>();
		// Both children exist before the Start round. The tests show that crossFade ignores an
		// Animation added after Start until updateAnimationObjs runs.
		Animation body = AddAnimatedChild(animationController.gameObject, "Body", "run");
		Animation cape = AddAnimatedChild(animationController.gameObject, "Cape", "wave");

		GameObject background = new GameObject("Background");
		background.AddComponent<Renderer>();
		MoveTexture moveTexture = background.AddComponent<MoveTexture>();
		// Only x moves, by xOffsetSpeed per Update: after four rounds x is 0 + 4 × 0.25 = 1, and y
		// stays 0.
		moveTexture.enableXMovement = true;
		moveTexture.xOffsetSpeed = 0.25f;

		SimpleCachedBehaviour cached = new GameObject("Cached").AddComponent<SimpleCachedBehaviour>();

		SendToAll("Awake");
		// A reloaded scene brings a second copy, which removes itself in its Awake.
		new GameObject("CommonAssets copy").AddComponent<CommonAssetManager>().gameObject.SendMessage("Awake");
		SendToAll("Start");
		for (int frame = 0; frame < 4; frame++)
		{
			SendToAll("Update");
		}

		AppConfig current = AppConfigController.GetCurrentAppConfig();
		Console.WriteLine("current config: " + current.bundleID + " version " + current.version + ", debug build: " + AppConfigController.isDebugBuild());
		Console.WriteLine("CommonAssetManager instance is the first copy: " + (CommonAssetManager.GetInstance() == firstAssets));
		// Body has a run state, so it turns on, while Cape has none, so its wave stays off: this
		// prints True and False. stop then prints False for both.
		animationController.crossFade("run");
		Console.WriteLine("after crossFade(run): Body run " + body["run"].enabled + ", Cape wave " + cape["wave"].enabled);
		animationController.stop();
		Console.WriteLine("after stop(): Body run " + body["run"].enabled + ", Cape wave " + cape["wave"].enabled);
		Vector2 offset = background.GetComponent<Renderer>().material.mainTextureOffset;
		Console.WriteLine("texture offset after 4 frames: (" + offset.x + ", " + offset.y + ")");
		Console.WriteLine("cachedTransform is the object's transform: " + (cached.cachedTransform == cached.gameObject.transform));

		ESXMLSerializer.Serialize("appconfig.xml", current);
		AppConfig loaded = ESXMLSerializer.Deserialize<AppConfig>("appconfig.xml");
		Console.WriteLine("saved and loaded config: " + loaded.bundleID + " version " + loaded.version + " on " + loaded.platform);

		// The coroutine leaves its output in the static EncryptFromMemoryAsyncResult, so that
		// field is read only after RunCoroutine returns.
		RunCoroutine(Encryption.EncryptFromMemoryAsync(Encoding.UTF8.GetBytes("high score 4200")));
		Console.WriteLine("encrypted " + Encryption.EncryptFromMemoryAsyncResult.Length + " bytes");
		RunCoroutine(Encryption.DecryptFromMemoryAsync(Encryption.EncryptFromMemoryAsyncResult));
		// The decrypted buffer is as long as the encrypted one, with zero bytes after the text,
		// which TrimEnd removes.
		Console.WriteLine("decrypted: " + Encoding.UTF8.GetString(Encryption.DecryptFromMemoryAsyncResult).TrimEnd('\0'));

		string listText = TextUtils.GetStringFormatFromList(new List<string> { "sword", "shield", "potion" });
		Console.WriteLine("list as text: " + listText + ", read back: " + TextUtils.GetListFromStringFormat(listText).Count + " items");
		Console.WriteLine("61500 ms: " + TimeUtils.ConvertTimeToString(61500) + ", 125 s: " + TimeUtils.ConvertTimeToMinsSec(125) + " (" + TimeUtils.ConvertTimeToMins(125) + " min, " + TimeUtils.ConvertTimeToSec(125) + " s)");
	}
}
