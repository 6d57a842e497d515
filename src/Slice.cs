using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class Slice : MonoBehaviour
{
	public float Widht
	{
		get
		{
			return width;
		}
	}

	public float Heigth
	{
		get
		{
			return height;
		}
	}

	public float Lenght
	{
		get
		{
			return spaceSegments * lines.Count;
		}
	}

	public event Slice.ChangeResult OnEnterLine;

	public event Slice.ChangeResult OnUpdateLine;

	public event Slice.ChangeResult OnExitLine;

	private GameObject GetFirstGameObject()
	{
		return transform.childCount > 0 ? transform.GetChild(0).gameObject : null;
	}

	public GameObject GetFirstGameObjectOfProceedSlice()
	{
		return sliceOther != null ? sliceOther.GetFirstGameObject() : GetFirstGameObject();
	}

	public int GetResult()
	{
		return lines.Sum(x => x.GetResult());
	}

	public void Prepare()
	{
		IsSelected = false;
		PrepareLine();
		GenerateLine();
		CalcucalteBounds();
	}

	/// <summary>
	/// Puts the slice and its parts on the layer the knife's ray looks for, then prepares it.
	/// </summary>
	public void Prepare(int layer)
	{
		foreach (Transform part in GetComponentsInChildren<Transform>(true))
		{
			part.gameObject.layer = layer;
		}
		Prepare();
	}

	private void CalcucalteBounds()
	{
		bounds = new Bounds(linesPoints[0][0], Vector3.zero);
		foreach (Vector3 point in linesPoints.SelectMany(x => x).Concat(pointsA).Concat(pointsB))
		{
			bounds.Encapsulate(point);
			bounds.Encapsulate(point - Vector3.up * height);
		}
		foreach (Slice.Line line in lines)
		{
			line.bounds = new Bounds(line.points[0], Vector3.zero);
			foreach (Vector3 point in line.points)
			{
				line.bounds.Encapsulate(point);
			}
		}
	}

	/// <summary>
	/// Takes the line nearest the knife as the one being cut.
	/// </summary>
	public void BeginCut(SlicePlayer player)
	{
		previusPoint = transform.InverseTransformPoint(player.KnifeRoot.position);
		currentLine = lines.OrderBy(x => Mathf.Abs(x.points[0].x - previusPoint.x)).First();
		currentLine.isContains = isLineContains = true;
		player.Knife.BeginCut();
		OnEnterLine?.Invoke(currentLine);
	}

	private void Clear()
	{
		foreach (Slice.Line line in lines)
		{
			line.isDone = new bool[line.points.Length];
			line.Release = 0f;
			line.isContains = false;
		}
		currentLine = null;
		isLineContains = false;
	}

	public void EndCut(SlicePlayer player)
	{
		if (currentLine == null)
		{
			return;
		}
		currentLine.isContains = isLineContains = false;
		player.Knife.EndCut();
		OnExitLine?.Invoke(currentLine);
	}

	/// <summary>
	/// Each line runs across the slice along z, bent sideways by the curve, the lines spaceSegments
	/// apart.
	/// </summary>
	private void PrepareLine()
	{
		linesPoints = new List<List<Vector3>>();
		for (int l = 0; l < lines.Count; l++)
		{
			List<Vector3> points = new List<Vector3>();
			for (int i = 0; i <= countSegments; i++)
			{
				points.Add(GetCurvedPoint(i) + Vector3.right * spaceSegments * l);
			}
			linesPoints.Add(points);
			lines[l].points = points.ToArray();
		}
		Clear();
	}

	/// <summary>
	/// Gives every line without a renderer one made from the line prefab, at the line's start.
	/// </summary>
	private void GenerateLine()
	{
		foreach (Slice.Line line in lines.Where(x => x.renderer == null))
		{
			line.renderer = Instantiate(linePrefab, transform).GetComponent<SliceLine>();
			line.renderer.transform.localPosition = line.points[0];
			line.renderer.Prepare(width);
		}
	}

	/// <summary>
	/// Marks the points of the line the cut has passed; a cut going forward past a new point is a good
	/// update, which also draws the trail on and buzzes at most once per vibrationDelay.
	/// </summary>
	public void Cut(SlicePlayer player)
	{
		Vector3 point = transform.InverseTransformPoint(player.KnifeRoot.position);
		deltaPoint = point - previusPoint;
		previusPoint = point;
		int done = Mathf.FloorToInt(currentLine.Release * (currentLine.points.Length - 1));
		if (!currentLine.IsReverse && !currentLine.isDone[done])
		{
			for (int i = 0; i <= done; i++)
			{
				currentLine.isDone[i] = true;
			}
			currentLine.IsUpdateGood = true;
			intersectPoint = transform.TransformPoint(currentLine.points[done]);
			currentLine.renderer.AddPosition(intersectPoint);
			player.Knife.Cut();
			if (Time.time - lastTimeVibration > vibrationDelay)
			{
				lastTimeVibration = Time.time;
				MMVibrationManager.Haptic(HapticTypes.LightImpact);
			}
		}
		OnUpdateLine?.Invoke(currentLine);
	}

	public bool Contains(Vector3 point)
	{
		return bounds.Contains(transform.InverseTransformPoint(point));
	}

	private Vector3 GetCurvedPoint(int i)
	{
		float t = (float)i / countSegments;
		return new Vector3(curve.Evaluate(t) * curveWidth, 0f, t * width);
	}

	private void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}

	private Bounds bounds;

	[SerializeField]
	private float forceDistanse;

	[SerializeField]
	private int order;

	/// <summary>
	/// A bad slice is spoiled and is not sent to the knife.
	/// </summary>
	public bool isBad;

	[SerializeField]
	private float trainForce = 1f;

	/// <summary>
	/// What shows the slice once a grabber holds it; none before.
	/// </summary>
	public SliceVisual visual;

	public ExtruderShapeData extruderShapeData;

	public float ForceDistanse => forceDistanse;
	public int Order => order;
	public float TrainForce => trainForce;
	public SliceVisual Visual => visual;
	public VisualLine VisualLine => visual.visualLine;
	public SliceGraber Grabber { get; set; }
	public bool IsSelected { get; private set; }

	/// <summary>
	/// The line under the knife.
	/// </summary>
	public Slice.Line CurrentLine => currentLine;

	public void Selected()
	{
		IsSelected = true;
	}

	[SerializeField]
	private int countSegments;

	[SerializeField]
	private float spaceSegments;

	[SerializeField]
	private float height;

	[SerializeField]
	private float width;

	[SerializeField]
	private AnimationCurve curve;

	[SerializeField]
	private float curveWidth;

	[SerializeField]
	private GameObject linePrefab;

	[SerializeField]
	[HideInInspector]
	private List<Vector3> pointsA;

	[SerializeField]
	[HideInInspector]
	private List<Vector3> pointsB;

	private List<Vector3> splitPointsA;

	private List<Vector3> splitPointsB;

	private List<int> intersects;

	[SerializeField]
	private List<Slice.Line> lines;

	private List<List<Vector3>> linesPoints;

	private Vector3 previusPoint;

	private Vector3 deltaPoint;

	private Slice sliceOther;

	private Vector3 intersectPoint;

	private Slice.Line currentLine;

	private bool isLineContains;

	public static float vibrationDelay;

	public static float emojiShowDelay;

	public float lastTimeVibration;

	public float lastTimeEmoji;

	private SlicePhysic _slicePhysic;

	private bool _isBadEmojiSpawned;

	private bool _isGoodEmojiSpawned;

	public delegate void ChangeResult(Slice.Line line);

	[Serializable]
	public class Line
	{
		/// <summary>
		/// The share of the line's points cut, in percent.
		/// </summary>
		public int GetResult()
		{
			return isDone == null || isDone.Length == 0 ? 0 : 100 * isDone.Count(x => x) / isDone.Length;
		}

		/// <summary>
		/// Size of a slice piece, which the cut's release and the piece's mesh are measured against.
		/// </summary>
		public static float TotalSlice = 1f;

		/// <summary>
		/// From the line's first point to its last, on the slice's x/z plane.
		/// </summary>
		public Vector2 FullLine => new Vector2(points[points.Length - 1].x - points[0].x, points[points.Length - 1].z - points[0].z);
		public Vector2 SliceNormal => new Vector2(-FullLine.y, FullLine.x);
		public float HalfMagnitude => FullLine.magnitude / 2f;

		/// <summary>
		/// How far along the line the cut has got, from 0 to 1.
		/// </summary>
		public float Release { get; set; }
		public bool IsReverse { get; set; }
		public bool IsUpdateGood { get; set; }

		public Slice.Line.Point[] Points => points.Select(x => new Slice.Line.Point { Pos = x }).ToArray();

		/// <summary>
		/// The cut part of the line, in parts of TotalSlice.
		/// </summary>
		public List<Vector3> NormalizedPoints => CutPoints.Select(x => x / TotalSlice).ToList();

		/// <summary>
		/// The two edges of the cut, half a line's width to each side of it.
		/// </summary>
		public List<Vector3> LeftChain => CutPoints.Select(x => x - Vector3.right * renderer.sizeZ).ToList();
		public List<Vector3> RightChain => CutPoints.Select(x => x + Vector3.right * renderer.sizeZ).ToList();

		private IEnumerable<Vector3> CutPoints => points.Take(Mathf.FloorToInt(Release * (points.Length - 1)) + 1);

		/// <summary>
		/// Takes the drawn cut away once the slice is done.
		/// </summary>
		public void Dispose()
		{
			isContains = false;
			Destroy(renderer.gameObject);
		}

		public struct Point
		{
			public Vector3 Pos;
		}

		public SliceLine renderer;

		[NonSerialized]
		public Vector3[] points;

		[NonSerialized]
		public bool[] isDone;

		[NonSerialized]
		public Bounds bounds;

		[NonSerialized]
		public bool isContains;
	}
}
