using UnityEngine;

public class CubeMove : MonoBehaviour {

    public string controlJoysticName;//摇杆名
    public float moveSpeed = 5;//移动速度
	// Update is called once per frame
	void Update () {
        Vector2 value2 = JoystickManager.GetJointValue(controlJoysticName);//获取向量
        // Stick y drives world-facing z, for movement on the ground plane.
        Vector3 vec3 = new Vector3(value2.x,0,value2.y)*moveSpeed*Time.deltaTime;
        transform.Translate(vec3);

    }
}
