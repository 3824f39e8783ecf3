using UnityEngine;

[System.Serializable]
public class enemyData_0_tushu : ScriptableObject {    
	public enemyData_0_tushuData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new enemyData_0_tushuData[0];
		}
	}
}
