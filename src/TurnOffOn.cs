/*
 * Hides this GameObject after delay seconds, scheduled from Awake, Start, or both.
 */
using UnityEngine;

public class TurnOffOn : MonoBehaviour
{
    public bool bAwake;
    public bool bStart;
    public float delay;

    void Start()
    {
        if (bStart)
            Invoke("TurnOff", delay);
    }

    void Awake()
    {
        // Invoke finds TurnOff by its name string, so renaming the method silently stops it
        // running.
        if (bAwake)
            Invoke("TurnOff", delay);
    }

    void TurnOff()
    {
        gameObject.SetActive(false);
    }
}
