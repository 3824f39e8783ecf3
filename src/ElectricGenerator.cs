/*
 * Spawns a copy of the ElectricGear prefab under this object's first child. It then passes its
 * DOTween scale and timing settings to the AreaGear component two levels down inside that copy, so
 * each placed area can be tuned from the Inspector. The settings are copied once in Start.
 * Changing these fields afterwards does not reach the spawned copy.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 创建圆形区域生成器.
/// </summary>
public class ElectricGenerator : MonoBehaviour {

	/// <summary>
	/// 是否显示辅助线
	/// </summary>
	public bool showGizmos = false;

	//准备用的参数
	[HideInInspector]
	public float gizmoSize;

	/// <summary>
	/// 圆形区域
	/// </summary>
	public GameObject ElectricGear;

	/// <summary>
	/// 扣除生命值.
	/// </summary>
	public int damage;

	//DOScale

	/// <summary>
	/// 运动曲线 插值方式.
	/// </summary>
	public Ease easeType = Ease.OutQuad;
	
	/// <summary>
	/// 循环模式.
	/// </summary>
	public LoopType loopType = LoopType.Yoyo;
	
	/// <summary>
	/// 循环次数.
	/// </summary>
	public int loops = -1;

	/// <summary>
	/// 放大倍数
	/// </summary>
	public float scale = 3.0f;

	/// <summary>
	/// 放大时间.
	/// </summary>
	public float scaleDuration = 3f;

	//设置延时/
	/// <summary>
	/// 出现之前需要等待的延时.
	/// </summary>
	public float delay = 0.0f;
	
	/// <summary>
	/// 间隔一段时间之后重新播放，这样会导致每个循环里有delay = interval时间的暂停.
	/// </summary>
	public float interval = 0.0f;

	public bool isInIntervalDisable = false; 

	public float nextTime = 0.0f;
	
	public float lastTime = 0.0f;

	/// <summary>
	/// Starts the circle timing.
	/// </summary>
	void Start () {

		// With no prefab assigned the generator does nothing. Otherwise the generator needs at
		// least one child, and the prefab needs a child with its own child carrying AreaGear, or
		// the GetChild and GetComponent chain fails.
		if (ElectricGear != null)
			{

			Transform circleGO = Instantiate(ElectricGear).transform;
			circleGO.SetParent(transform.GetChild(0));
			circleGO.localPosition = Vector3.zero;
			circleGO.localRotation = Quaternion.identity;

			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().easeType = easeType;
			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().loopType = loopType;
			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().loops = loops;
			// The single float becomes a uniform target scale, e.g. 3 gives (3, 3, 3).
			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().scale = Vector3.one * scale;
			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().scaleDuration = scaleDuration;

			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().delay = delay;
			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().interval = interval;

			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().isInIntervalDisable = isInIntervalDisable;
			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().nextTime = nextTime;
			circleGO.GetChild(0).GetChild(0).GetComponent<AreaGear> ().lastTime = lastTime;
			
		}

	}

	
	void OnDrawGizmos(){
		if(showGizmos){
			Gizmos.DrawWireSphere (transform.position, gizmoSize);
			Gizmos.color = Color.red;
			// The red sphere uses half of scale as its radius, e.g. scale 3 draws radius 1.5. The
			// gizmoSize sphere is drawn before the colour changes.
			Gizmos.DrawWireSphere (transform.position, scale / 2);
		}
	}


}
