using UnityEngine;

/// <summary>
/// One-shot effect that removes itself when its animation ends.
/// </summary>
public class T_1007_airA7 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Meant to be called by an animation event on the last frame.
    /// </summary>
    public void Finish_Animation()
    {
        Destroy(this.gameObject);
    }
}
