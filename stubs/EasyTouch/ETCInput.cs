// Stand-in for Easy Touch's ETCInput: the on-screen joystick's axes are the ones the host sets.
using UnityEngine;

public static class ETCInput
{
    public static float GetAxis(string axisName) => Input.GetAxis(axisName);
}
