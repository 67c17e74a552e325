// Small working replacements for the third-party assets that src/ calls, written from their callers:
// iTween (tweens), hoMove (waypoint path mover), the traffic scripts TSSimpleCar and TSTrafficAI,
// CnControls' input manager, and the MoPub ads plug-in. No ad service is rebuilt: the ads only print.
using System;
using System.Collections;
using UnityEngine;

namespace UnityEngine.Advertisements { }

namespace CnControls
{
	public static class CnInputManager
	{
		public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
	}
}

/// <summary>Stand-in for iTween: MoveTo moves the object to the hash's x, y, z over its time, frame by frame.</summary>
public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;
	bool isLocal;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.to = new Vector3(Axis(args, "x", tween.from.x), Axis(args, "y", tween.from.y), Axis(args, "z", tween.from.z));
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.elapsed = 0;
	}

	static float Axis(Hashtable args, string key, float current) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current; }

	void Update()
	{
		if (elapsed >= time) return;
		elapsed += Time.deltaTime;
		Vector3 position = Vector3.Lerp(from, to, elapsed / time);
		if (isLocal) transform.localPosition = position;
		else transform.position = position;
	}
}

/// <summary>Stand-in for the hoMove path mover: moves its transform along the waypoints, round and round.</summary>
public class hoMove : MonoBehaviour
{
	public Vector3[] waypoints = new Vector3[0];
	public float speed = 5;
	public bool onStart;
	bool moving;
	int next;

	void Start() { if (onStart) StartMove(); }

	public void StartMove() { moving = true; }

	public void ChangeSpeed(float value) { speed = value; }

	void Update()
	{
		if (!moving || waypoints.Length == 0) return;
		transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, waypoints[next]) < 0.001f) next = (next + 1) % waypoints.Length;
	}
}

/// <summary>Stand-ins for the traffic system's scripts: src/ only switches them off.</summary>
public class TSSimpleCar : MonoBehaviour { }
public class TSTrafficAI : MonoBehaviour { }

public enum MoPubAdPosition { TopLeft }

/// <summary>Stand-in for the MoPub ads plug-in: no ad is fetched or shown, each call prints what it was asked.</summary>
public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnStartId = "interstitialOnStart";
	public static string _interstitialOnExit = "interstitialOnExit";
	public static string _interstitialOnPause = "interstitialOnPause";
	public static string _interstitialOnGpEndId = "interstitialOnGameEnd";
	public static string _locMainMenuScene = "MainMenu";
	public static string _locGameExit = "GameExit";
	public static string _locGamePause = "GamePause";
	public static string _locGameOver = "GameOver";

	public static void initBanner(string adUnitId, MoPubAdPosition position) { Debug.Log("ad: banner " + adUnitId + " set up at " + position); }
	public static void hideBanner(bool hide) { Debug.Log("ad: banner " + (hide ? "hidden" : "shown")); }
	public static void loadAd(string adUnitId, string location) { Debug.Log("ad: loaded " + adUnitId + " for " + location); }
	public static void showAd(string adUnitId, string location) { Debug.Log("ad: shown " + adUnitId + " for " + location); }
}
