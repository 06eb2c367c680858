using DG.Tweening;

//Nothing is drawn: each screen keeps what it shows in public fields
public class UiPanel : MonoBehaviour {
    public float alpha = 1;

    public void Show(bool show, bool animate) {
        gameObject.SetActive(show);
        if (animate) DOTween.To(a => alpha = a, 0, 1, .3f);
    }
}
