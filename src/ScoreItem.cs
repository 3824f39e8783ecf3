/*
 * A BaseItem pickup that, when touched, sends a FlyItem icon from its screen position to a HUD
 * point. Candy goes to the candy point and every other coin type goes to the coin point. It then
 * plays the gold or gem sound for its item type, counts candy pickups separately and adds its
 * score. The inspector values of coinType, type and score fully decide the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreItem : BaseItem {

	// 道具类型
	public enum ItemType
	{
		score, 
		collect
	}

    // 指定具体的类型
	public FlyItem.CoinType coinType; // 道具获得积分后，弹出的积分类型。

	[Header("道具类型")]
	public ItemType type;

	public int score;

	public  FlyItem fly_coin;
	Image i_item;

	/// <summary>
	/// Called once by BaseItem just before the item is destroyed, so all HUD work must be finished
	/// inside this call.
	/// </summary>
	protected override void Trigger(Collider col) {

		GameObject go_fly = GameObject.Instantiate (fly_coin.gameObject);
		i_item = go_fly.GetComponent<Image> ();
		Vector2 localCanvasPos;

		// The world position is mapped to the HUD canvas; if that fails, the fly icon is not
		// placed or started.
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(GameHUDControl.Instance.GetComponent<Canvas> ().transform as RectTransform,BearCameraController.Instance.gameCam.WorldToScreenPoint (this.transform.position),GameHUDControl.Instance.GetComponent<Canvas> ().worldCamera, out localCanvasPos)) 
		{
			go_fly.transform.SetParent(GameHUDControl.Instance.transform);
			if(coinType==FlyItem.CoinType.bangbangtang)
			{
				go_fly.GetComponent<FlyItem> ().setData (GameHUDControl.Instance.bangbangtangFlyPoint.position, localCanvasPos, coinType);
			}
			else
			{
				go_fly.GetComponent<FlyItem> ().setData (GameHUDControl.Instance.coinFlyPoint.position, localCanvasPos, coinType);
			}
		}

		// Reward and sound are applied whether or not the fly icon could be placed.
		addItem ();
	}

	private void addItem()
	{			
		switch (type) {
		case ItemType.score:
			Music.Instance().playSound("get_gold");
			break;
		case ItemType.collect:
			Music.Instance().playSound("get_gem");
			break;
		}

		// Only candy adds to the candy count; the other coin types only add score.
		switch (coinType) {
		case FlyItem.CoinType.bangbangtang:
			GameRunSetting.setNum_BangBangTang();
			break;
		}
		
		// Score is added for every item type, including collect items.
		GameRunSetting.setNum_Score(score);

	}

	private void sound()
	{
		
	}
}
