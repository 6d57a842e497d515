using UnityEngine;

// Token: 0x02000102 RID: 258
public class RotateItem : MonoBehaviour
{
	// Token: 0x06000869 RID: 2153 RVA: 0x00432D44 File Offset: 0x00432D44
	private void Update()
	{
		transform.Rotate(Vector3.up * _speed * Time.deltaTime);
	}

	// Token: 0x04000764 RID: 1892
	[SerializeField]
	private float _speed;
}
