/*
 * A HUD icon that flies from where something was collected to a target point on screen, then
 * removes itself. setData picks the sprite for the coin type, sizes the icon and places it at a
 * canvas-local start point. It also sets isRun, so Update does nothing until setData has been
 * called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FlyItem : MonoBehaviour {

	public Sprite[] images;
	Image i_image;

	Transform mTransform;
	Vector3 targetPos;

	private bool isRun;

	// 飞币类型的枚举
	public enum CoinType
	{
		jinbi,
		yinbi,
		tongbi, 
		bangbangtang
	}

	// 设置速度
	[Range(0.1f,15f)]
	public float speed = 10; 
	 
	public void Awake() 
	{

		mTransform = transform;
		i_image = GetComponent<Image> ();
	}

	// 获取目标位置和初始位置
	public void setData(Vector3 targetPos, Vector2 initPos, CoinType type)
	{
		// The images array is indexed by the enum order, so it needs at least four sprites: gold,
		// silver, copper, candy.
		switch (type) {
		case CoinType.jinbi:
			i_image.sprite = images [0];
			break;
		case CoinType.yinbi:
			i_image.sprite = images [1];
			break;
		case CoinType.tongbi:
			i_image.sprite = images [2];
			break;
		case CoinType.bangbangtang:
			i_image.sprite = images [3];
			break;

		default:
			break;
		}

		// The native sprite size is then halved by the scale below, so every sprite shows at half
		// its pixel size.
		i_image.SetNativeSize ();

		this.targetPos = targetPos;
		//设置初始位置
		mTransform.localPosition = new Vector3(initPos.x, initPos.y, 0);
		mTransform.localScale = Vector3.one*0.5f ;
			
		isRun = true;
	}

	// 有CPU控制运动轨迹
	void Update() {
		if (!isRun)
			return;
			
		// When the icon is within 0.1 units of the target, it is destroyed instead of stepping
		// further; each step moves at most speed times FrameworkInit.dTime.
		if (Vector3.Distance (mTransform.position, targetPos) > 0.1f) {
			mTransform.position =Vector3.MoveTowards (mTransform.position, targetPos,speed * FrameworkInit.dTime);
		} else {
			Destroy (this.gameObject);
		}
	}
}
