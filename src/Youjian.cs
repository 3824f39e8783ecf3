/*
 * Mail list row built by shezhi.AddMailPrefab, whose object name is its mail index; open asks the
 * shezhi at UICamera/Canvas to show that mail and swaps the row's first child for its second.
 */
using UnityEngine;

public class Youjian : MonoBehaviour {

    private Transform mTransform;
    public UnityEngine.UI.Image youjianBg;

    private shezhi shezhiScript;
    private int id;

	// Use this for initialization
	void Start () {
        shezhiScript = GameObject.Find("UICamera/Canvas").GetComponent<shezhi>();
        mTransform = this.transform;
        id = int.Parse(this.name);
	}

    public void open()
    {
        shezhiScript.openMailInfoPanel(id);
        mTransform.GetChild(0).gameObject.SetActive(false);
        mTransform.GetChild(1).gameObject.SetActive(true);
        Debug.Log("打开"+id);
    }

    public void delete()
    {
        Destroy(this.gameObject);
        Debug.Log("删除" + id);
    }
}
