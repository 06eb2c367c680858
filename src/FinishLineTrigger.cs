/*
 * Bobs the pillow meters up and down until StopPillowMeters is called, and finishes the race for
 * each avatar that enters its trigger.
 */
using System;

public class FinishLineTrigger : MonoBehaviour {
    [SerializeField]
    private Transform[] pillowMeters;

    bool bobbing = true;

    void Update() {
        if (bobbing)
            foreach (Transform meter in pillowMeters) meter.position += new Vector3(0, MathF.Cos(Time.time * 3) * .2f * Time.deltaTime, 0);
    }

    public void StopPillowMeters() => bobbing = false;

    void OnTriggerEnter(Collider other) => other.GetComponent<Avatar>().CrossFinishLine();
}
