using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

// Token: 0x02000104 RID: 260
public class Slice : MonoBehaviour
{
	// Token: 0x1700018E RID: 398
	// (get) Token: 0x0600086F RID: 2159 RVA: 0x0054BC0C File Offset: 0x0054BC0C
	public float Widht
	{
		get
		{
			return width;
		}
	}

	// Token: 0x1700018F RID: 399
	// (get) Token: 0x06000870 RID: 2160 RVA: 0x0054BC14 File Offset: 0x0054BC14
	public float Heigth
	{
		get
		{
			return height;
		}
	}

	// Token: 0x17000190 RID: 400
	// (get) Token: 0x06000871 RID: 2161 RVA: 0x0054BC1C File Offset: 0x0054BC1C
	public float Lenght
	{
		get
		{
			return spaceSegments * lines.Count;
		}
	}

	// Token: 0x1400000A RID: 10
	// (add) Token: 0x06000872 RID: 2162 RVA: 0x0054BC34 File Offset: 0x0054BC34
	// (remove) Token: 0x06000873 RID: 2163 RVA: 0x0054BCE4 File Offset: 0x0054BCE4
	public event Slice.ChangeResult OnEnterLine;

	// Token: 0x1400000B RID: 11
	// (add) Token: 0x06000874 RID: 2164 RVA: 0x0054BD94 File Offset: 0x0054BD94
	// (remove) Token: 0x06000875 RID: 2165 RVA: 0x0054BE44 File Offset: 0x0054BE44
	public event Slice.ChangeResult OnUpdateLine;

	// Token: 0x1400000C RID: 12
	// (add) Token: 0x06000876 RID: 2166 RVA: 0x0054BEF4 File Offset: 0x0054BEF4
	// (remove) Token: 0x06000877 RID: 2167 RVA: 0x0054BFA4 File Offset: 0x0054BFA4
	public event Slice.ChangeResult OnExitLine;

	// Token: 0x06000878 RID: 2168 RVA: 0x0054C054 File Offset: 0x0054C054
	private GameObject GetFirstGameObject()
	{
		return transform.childCount > 0 ? transform.GetChild(0).gameObject : null;
	}

	// Token: 0x06000879 RID: 2169 RVA: 0x0054C130 File Offset: 0x0054C130
	public GameObject GetFirstGameObjectOfProceedSlice()
	{
		return sliceOther != null ? sliceOther.GetFirstGameObject() : GetFirstGameObject();
	}

	// Token: 0x0600087A RID: 2170 RVA: 0x0054C154 File Offset: 0x0054C154
	public int GetResult()
	{
		return lines.Sum(x => x.GetResult());
	}

	// Token: 0x0600087B RID: 2171 RVA: 0x0054C27C File Offset: 0x0054C27C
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

	// Token: 0x0600087C RID: 2172 RVA: 0x0054EA80 File Offset: 0x0054EA80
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

	// Token: 0x0600087D RID: 2173 RVA: 0x0054F524 File Offset: 0x0054F524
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

	// Token: 0x0600087E RID: 2174 RVA: 0x0054F744 File Offset: 0x0054F744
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

	// Token: 0x0600087F RID: 2175 RVA: 0x0054FBA4 File Offset: 0x0054FBA4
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

	// Token: 0x06000880 RID: 2176 RVA: 0x0054EB90 File Offset: 0x0054EB90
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

	// Token: 0x06000881 RID: 2177 RVA: 0x0054ED78 File Offset: 0x0054ED78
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

	// Token: 0x06000882 RID: 2178 RVA: 0x00550708 File Offset: 0x00550708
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

	// Token: 0x06000883 RID: 2179 RVA: 0x00551FF4 File Offset: 0x00551FF4
	public bool Contains(Vector3 point)
	{
		return bounds.Contains(transform.InverseTransformPoint(point));
	}

	// Token: 0x06000884 RID: 2180 RVA: 0x005502B0 File Offset: 0x005502B0
	private Vector3 GetCurvedPoint(int i)
	{
		float t = (float)i / countSegments;
		return new Vector3(curve.Evaluate(t) * curveWidth, 0f, t * width);
	}

	// Token: 0x06000885 RID: 2181 RVA: 0x00552060 File Offset: 0x00552060
	private void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}

	// Token: 0x04000766 RID: 1894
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

	// Token: 0x04000767 RID: 1895
	[SerializeField]
	private int countSegments;

	// Token: 0x04000768 RID: 1896
	[SerializeField]
	private float spaceSegments;

	// Token: 0x04000769 RID: 1897
	[SerializeField]
	private float height;

	// Token: 0x0400076A RID: 1898
	[SerializeField]
	private float width;

	// Token: 0x0400076B RID: 1899
	[SerializeField]
	private AnimationCurve curve;

	// Token: 0x0400076C RID: 1900
	[SerializeField]
	private float curveWidth;

	// Token: 0x0400076D RID: 1901
	[SerializeField]
	private GameObject linePrefab;

	// Token: 0x0400076E RID: 1902
	[SerializeField]
	[HideInInspector]
	private List<Vector3> pointsA;

	// Token: 0x0400076F RID: 1903
	[SerializeField]
	[HideInInspector]
	private List<Vector3> pointsB;

	// Token: 0x04000770 RID: 1904
	private List<Vector3> splitPointsA;

	// Token: 0x04000771 RID: 1905
	private List<Vector3> splitPointsB;

	// Token: 0x04000772 RID: 1906
	private List<int> intersects;

	// Token: 0x04000773 RID: 1907
	[SerializeField]
	private List<Slice.Line> lines;

	// Token: 0x04000774 RID: 1908
	private List<List<Vector3>> linesPoints;

	// Token: 0x04000775 RID: 1909
	private Vector3 previusPoint;

	// Token: 0x04000776 RID: 1910
	private Vector3 deltaPoint;

	// Token: 0x04000777 RID: 1911
	private Slice sliceOther;

	// Token: 0x04000778 RID: 1912
	private Vector3 intersectPoint;

	// Token: 0x04000779 RID: 1913
	private Slice.Line currentLine;

	// Token: 0x0400077D RID: 1917
	private bool isLineContains;

	// Token: 0x0400077E RID: 1918
	public static float vibrationDelay;

	// Token: 0x0400077F RID: 1919
	public static float emojiShowDelay;

	// Token: 0x04000780 RID: 1920
	public float lastTimeVibration;

	// Token: 0x04000781 RID: 1921
	public float lastTimeEmoji;

	// Token: 0x04000782 RID: 1922
	private SlicePhysic _slicePhysic;

	// Token: 0x04000783 RID: 1923
	private bool _isBadEmojiSpawned;

	// Token: 0x04000784 RID: 1924
	private bool _isGoodEmojiSpawned;

	// Token: 0x020002C6 RID: 710
	public delegate void ChangeResult(Slice.Line line);

	// Token: 0x020002C7 RID: 711
	[Serializable]
	public class Line
	{
		// Token: 0x0600132E RID: 4910 RVA: 0x00553028 File Offset: 0x00553028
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

		// Token: 0x0400103D RID: 4157
		public SliceLine renderer;

		// Token: 0x0400103E RID: 4158
		[NonSerialized]
		public Vector3[] points;

		// Token: 0x0400103F RID: 4159
		[NonSerialized]
		public bool[] isDone;

		// Token: 0x04001040 RID: 4160
		[NonSerialized]
		public Bounds bounds;

		// Token: 0x04001041 RID: 4161
		[NonSerialized]
		public bool isContains;
	}
}
