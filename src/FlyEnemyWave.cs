/*
 * Runs the flying mode's waves in order by activating one FlyEnemyWaveCreat at a time. A wave
 * activates only after the previous one reports BeCreatWaveOver and flyTime then reaches the new
 * wave's waitTime, and the previous wave object is deactivated at that moment. Once every wave has
 * been activated and the last one is over, the game is marked won. The speed factor from
 * SetDoubleSpeed is stored and also passed to each wave when it becomes current.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AddMovePath
{
    public Vector3 startAngle;
    public bool BeRotationTargetPath;
    public float moveSpeed;
    public Transform movePath;
}

[System.Serializable]
public class EnemyInitial
{
    public GameObject enemyObj;
    public float CreatPositionOfViewX = 1;
    public float CreatPositionOfViewY = 1;

    public float NextTime;
    public bool beDeadCreat;
    public List<AddMovePath> movePaths;
}

public class FlyEnemyWave : MonoBehaviour
{
    public FlyEnemyWaveCreat[] enemyCreatWaves;
    float flyTime;
    int curEnemyWaveIndex;
    FlyEnemyWaveCreat curEnemyCreatWave;
    float addSpeed;

    private void OnEnable()
    {
        flyTime = 0;
        curEnemyWaveIndex = 0;
        curEnemyCreatWave = null;
        addSpeed = 1;
    }

    private void Update()
    {
        if (Data.self.isGameWin || !Data.self.beFlyModel || FlyShootModel.self.curFlyModelState != FlyModelState.Fly_Run) return;
        if (Data.self.isGameOver) return;
        CreateEnemy();
        if (CheckEnemyWaveOver())
        {
            WDebug.WLog("飞行模式胜利");
            Data.self.isGameWin = true;
            if (!Data.self.isDirectStart) GamePanel.self.showGameWin(); else Debug.Log("胜利了");
        }
    }

    bool CheckEnemyWaveOver()
    {
        if (curEnemyWaveIndex >= enemyCreatWaves.Length)
        {
            // With an empty wave array the current wave stays null, so this reports victory on the
            // first running frame.
            if (curEnemyCreatWave == null || curEnemyCreatWave.BeCreatWaveOver())
            {
                return true;
            }
        }
        return false;
    }

    void CreateEnemy()
    {
        if (curEnemyWaveIndex >= enemyCreatWaves.Length) return;
        if (curEnemyCreatWave != null && !curEnemyCreatWave.BeCreatWaveOver()) return;

        // flyTime grows only while no wave is running, so waitTime is measured from the moment the
        // previous wave finished; for example waitTime 3 activates the next wave 3 seconds later.
        flyTime += Time.deltaTime;

        FlyEnemyWaveCreat curWave = enemyCreatWaves[curEnemyWaveIndex];

        if (flyTime < curWave.waitTime) return;

        curWave.gameObject.SetActive(true);
        if (curEnemyCreatWave) curEnemyCreatWave.gameObject.SetActive(false);
        curEnemyCreatWave = curWave;
        curEnemyCreatWave.SetDoubleSpeed(addSpeed);
        flyTime = 0;
        curEnemyWaveIndex++;
    }

    public void SetDoubleSpeed(float speedAdd)
    {
        addSpeed = speedAdd;
        if (curEnemyCreatWave)
        {
            curEnemyCreatWave.SetDoubleSpeed(addSpeed);
        }
    }
}
