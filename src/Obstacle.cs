public class Obstacle : MonoBehaviour {
    //Each swing takes 2 s; the obstacle is across the track in the first half
    public bool Swinging => Time.time % 2 < 1;

    void OnTriggerEnter(Collider other) {
        if (Swinging) other.GetComponent<Avatar>().KnockOut();
    }
}
