// Small working replacement for iTween and iTweenPath, outside code that no registry serves here:
// only the members that the scripts call. A tween is a component on its target that the frame loop
// runs: it waits "delay", then over "time" moves along "path" or to "x"/"y"/"z", or fades the
// GUITexture's alpha to "alpha", and at the end sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeInOutSine, easeOutCirc }

	Hashtable mh_args;
	bool mb_fade;
	float mf_elapsed;
	Vector3[] mv_nodes;
	float mf_fromAlpha;

	/// <summary>Keys match without regard to case; unknown keys are ignored.</summary>
	public static Hashtable Hash(params object[] _args)
	{
		var args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < _args.Length; i += 2)
		{
			args[_args[i]] = _args[i + 1];
		}
		return args;
	}

	public static void MoveTo(GameObject _target, Hashtable _args)
	{
		_target.AddComponent<iTween>().mh_args = _args;
	}

	public static void FadeTo(GameObject _target, Hashtable _args)
	{
		var tween = _target.AddComponent<iTween>();
		tween.mh_args = _args;
		tween.mb_fade = true;
	}

	float Number(string _key, float _default)
	{
		return mh_args.ContainsKey(_key) ? Convert.ToSingle(mh_args[_key]) : _default;
	}

	void Update()
	{
		mf_elapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if (mf_elapsed < delay)
		{
			return;
		}
		if (mv_nodes == null)
		{
			Begin();
		}
		float time = Number("time", 1);
		float t = time <= 0 ? 1 : Mathf.Clamp01((mf_elapsed - delay) / time);
		float eased = Ease(t);
		if (mb_fade)
		{
			if (guiTexture != null)
			{
				guiTexture.color.a = Mathf.Lerp(mf_fromAlpha, Number("alpha", 0), eased);
			}
		}
		else
		{
			float along = eased * (mv_nodes.Length - 1);
			int node = Math.Min((int)along, mv_nodes.Length - 2);
			transform.position = Vector3.Lerp(mv_nodes[node], mv_nodes[node + 1], along - node);
		}
		if (t >= 1)
		{
			Destroy(this);
			var target = mh_args["oncompletetarget"] as GameObject ?? gameObject;
			if (mh_args["oncomplete"] is string)
			{
				target.SendMessage((string)mh_args["oncomplete"]);
			}
		}
	}

	/// <summary>The start is taken when the delay has passed: the path runs from where the target is.</summary>
	void Begin()
	{
		var from = transform.position;
		mf_fromAlpha = guiTexture != null ? guiTexture.color.a : 0;
		var path = mh_args["path"] as Vector3[];
		mv_nodes = path != null ? new[] { from }.Concat(path).ToArray()
			: new[] { from, new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z)) };
	}

	float Ease(float _t)
	{
		switch (mh_args["easetype"] is EaseType ? (EaseType)mh_args["easetype"] : EaseType.linear)
		{
			case EaseType.easeOutSine:
				return (float)Math.Sin(_t * Math.PI / 2);
			case EaseType.easeInOutSine:
				return (float)(1 - Math.Cos(_t * Math.PI)) / 2;
			case EaseType.easeOutCirc:
				return Mathf.Sqrt(1 - (_t - 1) * (_t - 1));
			default:
				return _t;
		}
	}
}

/// <summary>A named list of nodes, found by its name once enabled.</summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public List<Vector3> nodes = new List<Vector3>();
	static readonly Dictionary<string, iTweenPath> md_paths = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

	void OnEnable()
	{
		md_paths[pathName] = this;
	}

	void OnDisable()
	{
		md_paths.Remove(pathName);
	}

	public static Vector3[] GetPath(string _name)
	{
		return md_paths.ContainsKey(_name) ? md_paths[_name].nodes.ToArray() : null;
	}
}
