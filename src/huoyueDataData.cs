/*
 * A row of two integer arrays, jianglitype and jianglinum, each starting empty rather than null
 * when the row is constructed.
 */
using UnityEngine;

[System.Serializable]
public class huoyueDataData {
	
	
	[SerializeField]
	private int[] jianglitype = new int[0];
	
	[SerializeField]
	private int[] jianglinum = new int[0];
	
	
	public int[] Jianglitype {
		get {
			return this.jianglitype;
		}
		set {
			this.jianglitype = value;
		}
	}
	
	public int[] Jianglinum {
		get {
			return this.jianglinum;
		}
		set {
			this.jianglinum = value;
		}
	}
}
