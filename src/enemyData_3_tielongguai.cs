using UnityEngine;

[System.Serializable]
public class enemyData_3_tielongguai : ScriptableObject {    
	public enemyData_3_tielongguaiData[] dataArray;


	[SerializeField, HideInInspector]
	public string SheetName = string.Empty, WorksheetName = string.Empty;


	private void OnEnable() {
		if (dataArray == null) {
			dataArray = new enemyData_3_tielongguaiData[0];
		}
	}
}
