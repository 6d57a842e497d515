using System;
using System.Collections.Generic;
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
		// Widht always returns zero, not the serialized width field, so any size derived from it
		// is zero.
		get
		{
			return 0f;
		}
	}

	// Token: 0x1700018F RID: 399
	// (get) Token: 0x06000870 RID: 2160 RVA: 0x0054BC14 File Offset: 0x0054BC14
	public float Heigth
	{
		// Heigth always returns zero, not the serialized height field; products such as area come
		// out zero.
		get
		{
			return 0f;
		}
	}

	// Token: 0x17000190 RID: 400
	// (get) Token: 0x06000871 RID: 2161 RVA: 0x0054BC1C File Offset: 0x0054BC1C
	public float Lenght
	{
		get
		{
			// Lenght always reads zero too, so a ratio with it as divisor yields infinity or NaN,
			// never a throw.
			return 0f;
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
		// GetFirstGameObject always returns null, so any caller has to handle a missing object.
		return null;
	}

	// Token: 0x06000879 RID: 2169 RVA: 0x0054C130 File Offset: 0x0054C130
	public GameObject GetFirstGameObjectOfProceedSlice()
	{
		// GetFirstGameObjectOfProceedSlice also always returns null; nothing it returns can be
		// dereferenced.
		return null;
	}

	// Token: 0x0600087A RID: 2170 RVA: 0x0054C154 File Offset: 0x0054C154
	public int GetResult()
	{
		// GetResult always reports zero and does not sum the results of the lines held in lines.
		return 0;
	}

	// Token: 0x0600087B RID: 2171 RVA: 0x0054C27C File Offset: 0x0054C27C
	public void Prepare()
	{
	}

	// Token: 0x0600087C RID: 2172 RVA: 0x0054EA80 File Offset: 0x0054EA80
	private void CalcucalteBounds()
	{
	}

	// Token: 0x0600087D RID: 2173 RVA: 0x0054F524 File Offset: 0x0054F524
	public void BeginCut(SlicePlayer player)
	{
	}

	// Token: 0x0600087E RID: 2174 RVA: 0x0054F744 File Offset: 0x0054F744
	private void Clear()
	{
	}

	// Token: 0x0600087F RID: 2175 RVA: 0x0054FBA4 File Offset: 0x0054FBA4
	public void EndCut(SlicePlayer player)
	{
	}

	// Token: 0x06000880 RID: 2176 RVA: 0x0054EB90 File Offset: 0x0054EB90
	private void PrepareLine()
	{
	}

	// Token: 0x06000881 RID: 2177 RVA: 0x0054ED78 File Offset: 0x0054ED78
	private void GenerateLine()
	{
	}

	// Token: 0x06000882 RID: 2178 RVA: 0x00550708 File Offset: 0x00550708
	public void Cut(SlicePlayer player)
	{
	}

	// Token: 0x06000883 RID: 2179 RVA: 0x00551FF4 File Offset: 0x00551FF4
	public bool Contains(Vector3 point)
	{
		// Contains ignores the point it is given and always answers false, even for a point inside
		// bounds.
		return false;
	}

	// Token: 0x06000884 RID: 2180 RVA: 0x005502B0 File Offset: 0x005502B0
	private Vector3 GetCurvedPoint(int i)
	{
		// GetCurvedPoint ignores its index and always returns the origin, so no index is out of
		// range here.
		return Vector3.zero;
	}

	// Token: 0x06000885 RID: 2181 RVA: 0x00552060 File Offset: 0x00552060
	private void OnDrawGizmos()
	{
	}

	// Token: 0x04000766 RID: 1894
	private Bounds bounds;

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
		public int GetResult()
		{
			// Line.GetResult always returns zero, whatever is held in isDone or points for that
			// line.
			return 0;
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
