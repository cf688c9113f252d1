using UnityEngine;

/// <summary>
/// One mud spot on the aircraft. It fades while the sponge rubs it, and reports once when it is
/// clean.
/// </summary>
public class C_Spots : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mh_spriteRenderer;

    private float _step;

    /// <summary>
    /// Called each frame the sponge is on the spot: about one second of rubbing cleans it. The curve
    /// gives the alpha for the progress 0..1. True only on the call that finishes it.
    /// </summary>
    public bool f_SetProgress(AnimationCurve ac_progress)
    {
        if (_step >= 1)
        {
            return false;
        }
        _step += Time.deltaTime;
        Color _color = mh_spriteRenderer.color;
        _color.a = ac_progress.Evaluate(_step);
        mh_spriteRenderer.color = _color;
        return _step >= 1;
    }
}
