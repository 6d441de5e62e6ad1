/*
 * Keeps a smoothed frames-per-second value in fps, readable through Instance.
 */
using UnityEngine;


/// <summary>
/// Frames per Second meter
/// </summary>
public class HUDFPS : MonoBehaviour
{

    #region Singleton
    private static HUDFPS instance;
    public static HUDFPS Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    float deltaTime = 0.0f;

    int time;
    int lastTime;
    public float fps;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Exponential average with weight 0.1: starting from 0, a first 0.02 s frame gives 0.002
        // and fps 500, which settles toward 50 as steady 0.02 s frames accumulate.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        time = (int)Time.timeSinceLevelLoad;
        fps = 1f / deltaTime;


    }
}
