/*
 * Holds no state or behaviour, and the constructor is empty.
 */
using UnityEngine;

public class ScenarioControl {

	public ScenarioControl(){
	}
}
