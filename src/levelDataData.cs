/*
 * A level row of four integer arrays (mubiaotype, mubiaonum, jianglitype, jianglinum) and an
 * integer time. Each array starts empty, so a row built in code has Length 0 rather than null
 * until it is set.
 */
using UnityEngine;

[System.Serializable]
public class levelDataData {
	
	
	[SerializeField]
	private int[] mubiaotype = new int[0];
	
	[SerializeField]
	private int[] mubiaonum = new int[0];
	
	[SerializeField]
	private int[] jianglitype = new int[0];
	
	[SerializeField]
	private int[] jianglinum = new int[0];
	
	[SerializeField]
	private int time;
	
	
	public int[] Mubiaotype {
		get {
			return this.mubiaotype;
		}
		set {
			this.mubiaotype = value;
		}
	}
	
	public int[] Mubiaonum {
		get {
			return this.mubiaonum;
		}
		set {
			this.mubiaonum = value;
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
	
	public int Time {
		get {
			return this.time;
		}
		set {
			this.time = value;
		}
	}
}
