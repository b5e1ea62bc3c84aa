/*
 * Runs the engine scripts on stub GameObjects, sending Awake, Start or Update by hand as the
 * engine would. It covers the animation controller, the config controller's lookup and checks, the
 * single asset manager and texture scrolling. Every GameObject stays in the live list after its
 * test ends, and the singletons are static. For that reason the assembly attribute runs the tests
 * one at a time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state (singletons, the engine's live objects, Application.platform).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineScriptsTests
{
	/// <summary>
	/// Each state starts disabled, and the child is parented so that searches from parent reach it.
	/// </summary>
	static Animation AddAnimation(GameObject parent, params string[] stateNames)
	{
		GameObject child = new GameObject("child");
		child.transform.parent = parent.transform;
		Animation animation = child.AddComponent<Animation>();
		foreach (string stateName in stateNames)
		{
			animation.AddClip(new AnimationClip(), stateName);
		}
		return animation;
	}

	[Fact]
	public void AnimationControllerFadesOnlyTheAnimationsThatHaveTheState()
	{
		GameObject root = new GameObject("root");
		AnimationController controller = root.AddComponent<AnimationController>();
		Animation runner = AddAnimation(root, "run", "idle");
		Animation idler = AddAnimation(root, "idle");
		root.SendMessage("Start");
		// Turning idle on first shows that crossFade leaves an Animation without the state
		// untouched.
		idler.CrossFade("idle");

		// runner has run, so run goes on and idle goes off; idler has no run, so its idle stays
		// on.
		controller.crossFade("run");
		Assert.True(runner["run"].enabled);
		Assert.False(runner["idle"].enabled);
		Assert.True(idler["idle"].enabled);

		controller.stop();
		Assert.False(runner["run"].enabled);
		Assert.False(idler["idle"].enabled);

		// An Animation added after Start is not in the controller's set until updateAnimationObjs
		// gathers the Animations again.
		Animation late = AddAnimation(root, "run");
		controller.crossFade("run");
		Assert.False(late["run"].enabled);
		controller.updateAnimationObjs();
		controller.crossFade("run");
		Assert.True(late["run"].enabled);
	}

	static AppConfigController AwakeAppConfigController(string currentBundleID, params string[] bundleIDs)
	{
		AppConfigController controller = new GameObject("config").AddComponent<AppConfigController>();
		controller.currentBundleID = currentBundleID;
		controller.appConfigs = Array.ConvertAll(bundleIDs, id => new AppConfig { bundleID = id });
		// The fields are set before Awake, since Awake is where they are checked.
		controller.gameObject.SendMessage("Awake");
		return controller;
	}

	[Fact]
	public void AppConfigControllerGivesTheCurrentEntry()
	{
		// "com.b" is the second entry, so the same object at appConfigs[1] comes back. isDebug
		// starts false and needConnection true, and the static methods read them live.
		AppConfigController controller = AwakeAppConfigController("com.b", "com.a", "com.b");
		Assert.Same(controller.appConfigs[1], AppConfigController.GetCurrentAppConfig());
		Assert.Same(controller, AppConfigController.GetInstance());
		Assert.False(AppConfigController.isDebugBuild());
		Assert.True(AppConfigController.needConnectToServer());

		controller.isDebug = true;
		controller.needConnection = false;
		Assert.True(AppConfigController.isDebugBuild());
		Assert.False(AppConfigController.needConnectToServer());
	}

	[Fact]
	public void AppConfigControllerRejectsRepeatedAndUnknownBundleIDs()
	{
		// The stub calls Awake by reflection, so the ArgumentException for a repeated ID arrives
		// wrapped in TargetInvocationException.
		TargetInvocationException repeated = Assert.Throws<TargetInvocationException>(() => AwakeAppConfigController("com.a", "com.a", "com.a"));
		Assert.IsType<ArgumentException>(repeated.InnerException);

		// An unknown current ID passes Awake, but the lookup throws.
		AwakeAppConfigController("com.unknown", "com.a");
		Assert.Throws<KeyNotFoundException>(() => AppConfigController.GetCurrentAppConfig());
	}

	[Fact]
	public void CommonAssetManagerKeepsTheFirstInstance()
	{
		GameObject first = new GameObject("assets");
		first.AddComponent<CommonAssetManager>();
		first.SendMessage("Awake");
		GameObject second = new GameObject("assets copy");
		second.AddComponent<CommonAssetManager>();
		second.SendMessage("Awake");

		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(CommonAssetManager)));
		Assert.Same(first.GetComponent<CommonAssetManager>(), CommonAssetManager.GetInstance());
	}

	[Fact]
	public void MoveTextureMovesOnlyTheEnabledAxis()
	{
		GameObject plane = new GameObject("plane");
		Material material = plane.AddComponent<Renderer>().material;
		material.mainTextureOffset = new Vector2(1f, 2f);
		MoveTexture mover = plane.AddComponent<MoveTexture>();
		mover.enableXMovement = true;
		mover.xOffsetSpeed = 0.5f;
		// y has a speed but is not enabled, so it stays at 2, while x gains 0.5 per Update: 1 +
		// 0.5 = 1.5.
		mover.yOffsetSpeed = 3f;

		plane.SendMessage("Update");
		Assert.Equal(1.5f, material.mainTextureOffset.x);
		Assert.Equal(2f, material.mainTextureOffset.y);
	}
}
