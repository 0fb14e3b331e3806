using UnityEngine;
/// <summary>
/// 寻找大文件，通过挂载的脚本的文件大小，判断loading中的图片切换是否出问题
/// </summary>
public class 寻找大文件 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
