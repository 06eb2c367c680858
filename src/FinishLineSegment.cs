/*
 * Carries a score multiplier; DoGlowEffect fades glow from 1 to 0 over one second.
 */
using DG.Tweening;

public class FinishLineSegment : MonoBehaviour {
    public int multiplier = 1;
    public float glow;

    public void DoGlowEffect() => DOTween.To(g => glow = g, 1, 0, 1);
}
