/*
 * A row of seven serialized fields: the integers type, mubiao, qianwang and houxuid, the integer
 * arrays jianglitype and jianglinum, and the string info. The arrays start empty, but info has no
 * starting value, so on a row constructed in code Info is null until it is set.
 */
using UnityEngine;

[System.Serializable]
public class renwuDataData {
	
	
	[SerializeField]
	private int type;
	
	[SerializeField]
	private int mubiao;
	
	[SerializeField]
	private int[] jianglitype = new int[0];
	
	[SerializeField]
	private int[] jianglinum = new int[0];
	
	[SerializeField]
	private string info;
	
	[SerializeField]
	private int qianwang;
	
	[SerializeField]
	private int houxuid;
	
	
	public int Type {
		get {
			return this.type;
		}
		set {
			this.type = value;
		}
	}
	
	public int Mubiao {
		get {
			return this.mubiao;
		}
		set {
			this.mubiao = value;
		}
	}
	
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
	
	public string Info {
		get {
			return this.info;
		}
		set {
			this.info = value;
		}
	}
	
	public int Qianwang {
		get {
			return this.qianwang;
		}
		set {
			this.qianwang = value;
		}
	}
	
	public int Houxuid {
		get {
			return this.houxuid;
		}
		set {
			this.houxuid = value;
		}
	}
}
