// Stand-in for the NGUI plug-in, written from the scripts' calls: widgets that hold what they show,
// with no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
	public Color color = Color.white;

	/// <summary>
	/// Sizes the widget to its sprite's pixels: nothing to do where nothing is drawn.
	/// </summary>
	public void MakePixelPerfect()
	{
	}
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UIPanel : MonoBehaviour
{
}

/// <summary>
/// Lays its active children out in a column, cellHeight apart.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100;

	public void Reposition()
	{
		int row = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf)
				child.localPosition = new Vector3(0, -cellHeight * row++, 0);
	}
}

/// <summary>
/// CenterOn brings a child to the centre and reports it through onCenter, as a drag that ends on it
/// does.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public void CenterOn(Transform target)
	{
		if (onCenter != null)
			onCenter(target.gameObject);
	}
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	EventDelegate(Callback callback)
	{
		this.callback = callback;
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToList())
			del.callback();
	}
}

/// <summary>
/// A new value runs onChange with current set to this list.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField]
	string mSelectedItem;

	public string value {
		get { return mSelectedItem; }
		set {
			if (mSelectedItem == value)
				return;
			mSelectedItem = value;
			UIPopupList before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	public void Clear()
	{
		items.Clear();
	}
}

/// <summary>
/// The languages are the header row of Resources/Localization (KEY, then one column a language);
/// the first is the language in use until another is set.
/// </summary>
public static class Localization
{
	static string[] languages;
	static string current;

	public static string[] knownLanguages {
		get {
			if (languages == null) {
				var asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
				languages = asset == null ? null : asset.text.Split('\n')[0].Trim().Split(',').Skip(1).ToArray();
			}
			return languages;
		}
	}

	public static string language {
		get { return current ?? (knownLanguages == null ? null : knownLanguages[0]); }
		set { current = value; }
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

/// <summary>
/// Fades value, the alpha of its object, to a target over a duration after a delay.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
	public float value = 1;
	float from, to, duration, delay, elapsed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.from = tween.value;
		tween.to = alpha;
		tween.duration = duration;
		tween.delay = delay;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Math.Min(Math.Max(elapsed - delay, 0) / duration, 1);
		value = from + (to - from) * t;
		if (t >= 1)
			enabled = false;
	}
}
