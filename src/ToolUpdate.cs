/*
 * Copies Unity's Time values into Tool's static fields each frame; without an active instance they
 * never change.
 */
using UnityEngine;

public class ToolUpdate : MonoBehaviour
{
	private void Update()
	{
        Tool.deltaTime = Time.deltaTime;
        Tool.unscaledDeltaTime = Time.unscaledDeltaTime;
        Tool.frameCount = Time.frameCount;
        Tool.time = Time.time;
        Tool.unscaledTime = Time.unscaledTime;
        Tool.timeScale = Time.timeScale;
    }
}
