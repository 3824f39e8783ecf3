/*
 * Sets up the level-select map at Start. For each saved level, it shows one of three node looks
 * chosen by the star count (0, 1, or 2 and above). For a starred level, it shows the star group,
 * with star-1 of its three star meshes lit and the rest dim. GameData.guanID ends as the last
 * level with any star. That index places the current-level marker and scrolls the map by mapInX;
 * the marker is hidden once the final level has more than one star. mapXuanGuan and mapInX need at
 * least as many entries as there are saved levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapXuanGuan : MonoBehaviour {
    public GameObject[] mapXuanGuan;
    public GameObject mapCurrentIndex;
    public Material mat_star1;
    public Material mat_star2;
    bool isFirst = true;

    public RectTransform mapScrollView;
    public int[] mapInX;

    // Use this for initialization
    void Start() {

        //按照创建顺序创建每一关的地图造型
        for (int i = 0; i < GameBean.levelBean.Count; i++) {

            // Each node is expected to have four children: three looks plus the star group, and
            // the star group needs three children with MeshRenderers.
            mapXuanGuan[i].transform.GetChild(0).gameObject.SetActive(false);
            mapXuanGuan[i].transform.GetChild(1).gameObject.SetActive(false);
            mapXuanGuan[i].transform.GetChild(2).gameObject.SetActive(false);
            mapXuanGuan[i].transform.GetChild(3).gameObject.SetActive(false);
            for (int j = 0; j < 3; j++)
            {
                mapXuanGuan[i].transform.GetChild(3).GetChild(j).GetComponent<MeshRenderer>().material=mat_star2;
            }

            // The look is chosen before the clamp below: 0 stars uses child 0, 1 uses child 1, and
            // anything higher uses child 2.
            if (GameBean.levelBean[i].star == 0) {
                mapXuanGuan[i].transform.GetChild(0).gameObject.SetActive(true);
            } else if (GameBean.levelBean[i].star == 1) {
                mapXuanGuan[i].transform.GetChild(1).gameObject.SetActive(true);
            } else {
                mapXuanGuan[i].transform.GetChild(2).gameObject.SetActive(true);
            }

            if (GameBean.levelBean[i].star > 0)
            {
                // Later starred levels overwrite earlier ones; if no level has a star, guanID
                // keeps whatever value it had before Start.
                GameData.guanID = i;
            }

            if (GameBean.levelBean[i].star > 4)
            {
                // The clamp writes back into the saved level data, so a star value above 4 is
                // stored as 4 from now on.
                GameBean.levelBean[i].star = 4;
            }
            if (GameBean.levelBean[i].star>=1)
            {
                Debug.Log("GameBean.levelBean[i].star="+ GameBean.levelBean[i].star);
                mapXuanGuan[i].transform.GetChild(3).gameObject.SetActive(true);
                // Lit stars are star-1, so star 1 lights none and star 4 lights all three; the
                // clamp to 4 keeps j below 3.
                for (int j = 0; j < GameBean.levelBean[i].star-1; j++)
                {
                    mapXuanGuan[i].transform.GetChild(3).GetChild(j).GetComponent<MeshRenderer>().material = mat_star1;
                }
            }

        }
        // 当最后一关通关后将地图的指示物隐藏
        Debug.Log("GameData.guanID =="+ GameData.guanID + "   GameData.levelData.Count - 1="+ (GameData.Instance.levelObj.dataArray.Length-1) + "   GameBean.levelBean=="+ GameBean.levelBean.Count);
        // The marker hides only when guanID reaches the last row of the level table and that
        // level's star value is above 1.
        if(GameData.guanID >= GameData.Instance.levelObj.dataArray.Length - 1  && GameBean.levelBean[GameData.guanID].star>1)
        {
            mapCurrentIndex.SetActive(false);
        }
        else
        {
            mapCurrentIndex.SetActive(true);
            mapCurrentIndex.transform.position = mapXuanGuan[GameData.guanID].transform.position;
        }

        // The scroll offset for the current level comes from mapInX, indexed the same way as the
        // map nodes.
        mapScrollView.anchoredPosition = new Vector2(mapInX[GameData.guanID], 0);

    }

}
