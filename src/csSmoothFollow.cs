using UnityEngine;

public class csSmoothFollow : MonoBehaviour
{
    // Sits this far behind and above the target, closing the gap by DAMPING per second.
    private const float DISTANCE = 4f;
    private const float HEIGHT = 2f;
    private const float DAMPING = 5f;

    public Transform target;

    void LateUpdate()
    {
        Vector3 goal = target.position + new Vector3(0f, HEIGHT, -DISTANCE);
        float t = Mathf.Min(1f, DAMPING * Time.deltaTime);
        transform.position = transform.position + (goal - transform.position) * t;
    }
}
