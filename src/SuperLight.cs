using UnityEngine;

public class SuperLight : MonoBehaviour
{
    /// <summary>
    /// Applied only once, at Start.
    /// </summary>
    public float speed = 1;

    // Use this for initialization
    void Start()
    {
        // Needs an Animator with a float "speed" parameter.
        GetComponent<Animator>().SetFloat("speed", speed);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
