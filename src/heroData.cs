/*
 * Holds heroDataData rows as an asset; OnEnable turns a null dataArray into an empty array.
 */
using UnityEngine;

[System.Serializable]
public class heroData : ScriptableObject {    
	public heroDataData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new heroDataData[0];
		}
	}
}
