using UnityEngine;

/// <summary>
/// The dog runs from posStart to posEnd while the clock counts down.
/// </summary>
public class DogManager : MonoBehaviour
{
    public static DogManager share;
    public GameObject dog;
    public Vector3 posStart;
    public Vector3 posEnd;
    private void Awake()
    {
        share = this;
    }
    public void InitDogRun(float seconds)
    {
        ResetCho();
        LeanTween.move(dog, posEnd, seconds);
    }
    /// <summary>
    /// Stops the dog and puts it back at its start.
    /// </summary>
    public void ResetCho()
    {
        LeanTween.cancel(dog);
        dog.transform.position = posStart;
    }
}
