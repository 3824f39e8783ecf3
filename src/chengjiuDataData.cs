/*
 * A serializable table row for one entry: id, name, type, a target amount (mubiao), a reward type
 * and amount, and an info text. The values are kept in private serialized fields, so Unity saves
 * them in the owning asset. Code reads and writes them through plain pass-through properties that
 * do no checking.
 */
using UnityEngine;

[System.Serializable]
public class chengjiuDataData {
	
	
	[SerializeField]
	private int id;
	[SerializeField]
	private string name;
	
	[SerializeField]
	private int type;
	
	[SerializeField]
	private int mubiao;
	
	[SerializeField]
	private int jianglitype;
	
	[SerializeField]
	private int jianglinum;
	
	[SerializeField]
	private string info;
	
	
	public int Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}
	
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
	
	public int Jianglitype {
		get {
			return this.jianglitype;
		}
		set {
			this.jianglitype = value;
		}
	}
	
	public int Jianglinum {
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
}
