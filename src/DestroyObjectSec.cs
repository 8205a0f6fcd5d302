using UnityEngine;

public class DestroyObjectSec : MonoBehaviour
{
    public float time = 1.0f;

    // Use this for initialization
    void Start()
    {
        // Removes the object after time seconds, counted from when it starts.
        Destroy(gameObject, time);
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.name == "Crash")
        {
            // The target is always double the current size, so each frame scales by 1+3*deltaTime,
            // e.g. 5% at 60 fps.
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(transform.localScale.x * 2, transform.localScale.y * 2, transform.localScale.z * 2), Time.deltaTime * 3);
        }
    }
}
