/*
 * Handles a click on a map level node: it ignores clicks while the shop, gift or level-info panel
 * is open and blocks levels past the last starred one. Otherwise it resets the run settings and
 * opens that level's panel.
 */
using UnityEngine;

public class MapSelect : MonoBehaviour {

		public void OnMouseUpAsButton(){
				if(Shop.Instance.shopPlane.activeSelf)return;
				if(Libao.Instance.libaoPlane.activeSelf)return;
				if(LevelScript.Instance.levelInfoPanel.activeSelf)return;
		
				// The object name must have an integer after its first underscore, e.g. "Map_3"
				// gives id 3.
				int id = int.Parse (this.name.Split ('_') [1]);
				
				int lastId = GameBean.levelBean.Count - 1;
				// With stars [2,1,0,0], lastId becomes 1, so clicking id 2 shows the tip for level
				// 2; if no level has a star, lastId stays at the last index.
				for (int i = lastId; i >= 0; i--) {
						if (GameBean.levelBean [i].star >= 1) {
								lastId = i;
								break;
						}
				}
				if (id > lastId) {
						MyTips.Instance.openTips ("请先通关第" + (lastId + 1) + "关");
						return;
				}
				GameRunSetting.reset();
				GameRunSetting.setMapID(id);
				LevelScript.Instance.OpenLevelPanel(id);
		}

}
