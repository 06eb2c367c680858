/// <summary>
/// Places itself at the avatar's position plus direction times a distance lerped from minDistance
/// at rest to maxDistance at top speed, so 4 and 8 give 6 at half speed. It aims at the look target
/// plus offset, and instant applies this at once.
/// </summary>
public class GameCamera : MonoBehaviour {
    private Avatar avatar;
    private Vector3 direction, lookOffset;
    private float minDistance, maxDistance;
    private Transform lookTarget;

    public void SetAvatar(Avatar avatar, Vector3 direction, float minDistance, float maxDistance, bool instant) {
        (this.avatar, this.direction, this.minDistance, this.maxDistance) = (avatar, direction, minDistance, maxDistance);
        if (instant) LateUpdate();
    }

    public void SetLookTarget(Transform target, Vector3 offset) => (lookTarget, lookOffset) = (target, offset);

    void LateUpdate() {
        if (avatar) transform.position = avatar.transform.position + direction * Mathf.Lerp(minDistance, maxDistance, avatar.Speed / avatar.maxSpeed);
        if (lookTarget) transform.LookAt(lookTarget.position + lookOffset);
    }
}
