/*
 * Moves one bag through a customs check. ActivBaggage gives the bag a random case and tint and
 * hands each subject a distinct random sprite. It then slides the bag in and asks the controller
 * to check it. The scan coroutines reveal subjects by fixed index: 0–2 on the first scan, then 3–4
 * and after that 5 on the player scan, so at least six subjects are needed. The first scan ends by
 * lighting the scanner. Coroutines are started by name, so only a name-based StopCoroutine can
 * stop them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Baggage : MonoBehaviour
{
    [SerializeField]
    private C_Subjects[] c_subjects;
    [SerializeField]
    private C_TamognyController c_tamognyController;
    [SerializeField]
    private C_Scaner c_scaner;

    [SerializeField]
    private SpriteRenderer[] mh_baggageSpriteRenderer;

    [SerializeField]
    private Transform[] mh_baggageChildren;

    [SerializeField]
    private Sprite[] ms_baggageSprite_0;
    [SerializeField]
    private Sprite[] ms_baggageSprite_1;
    [SerializeField]
    private Sprite[] ms_subjectSprite;

    [SerializeField]
    private AnimationCurve _xMoveCurve;
    [SerializeField]
    private AnimationCurve _yMoveCurve;
    [SerializeField]
    private AnimationCurve _scaleCurve_0;
    [SerializeField]
    private AnimationCurve _yMoveDoneCurve;
    [SerializeField]
    private AnimationCurve _scaleCurve_1;
    [Range(0, 2f)]
    [SerializeField]
    private float _speed;

    public Color[] _colors;
    /// <summary>
    /// Pool that subject sprites are drawn from without replacement; it is refilled on each
    /// ActivBaggage.
    /// </summary>
    List<Sprite> l_usedSprite = new List<Sprite>();

    //Активация багажа.
    public void ActivBaggage()
    {
        transform.localPosition = new Vector3(2f, 0, -4.5f);
        // The same index picks from both sprite arrays, so ms_baggageSprite_1 must be at least as
        // long as ms_baggageSprite_0. Indices 0–3 set the child offset, and any higher index keeps
        // the previous offset.
        int ints = Random.Range(0, ms_baggageSprite_0.Length);
        if (ints == 0 || ints == 1)
        {
            mh_baggageChildren[0].localPosition = new Vector3(0, - 0.3f, 0);
            mh_baggageChildren[1].localPosition = new Vector3(0, -0.3f, 0);
        }
        else if(ints == 2 || ints == 3)
        {
            mh_baggageChildren[0].localPosition = new Vector3(0, -0.4f, 0);
            mh_baggageChildren[1].localPosition = new Vector3(0, -0.4f, 0);
        }
        mh_baggageSpriteRenderer[0].sprite = ms_baggageSprite_0[ints];
        mh_baggageSpriteRenderer[1].sprite = ms_baggageSprite_1[ints];
        int ints_1 = Random.Range(0, _colors.Length);
        mh_baggageSpriteRenderer[1].color = _colors[ints_1];

        // Refilling the pool and then removing each drawn sprite keeps any two subjects from
        // sharing one. This needs at least as many subject sprites as subjects.
        l_usedSprite.Clear();
        for (int _ints = 0; _ints < ms_subjectSprite.Length; _ints++)
        {
            l_usedSprite.Add(ms_subjectSprite[_ints]);
        }
        for (int _ints = 0; _ints < c_subjects.Length; _ints++)
        {
            int ints_2 = Random.Range(0, l_usedSprite.Count);
            c_subjects[_ints].StartGame(l_usedSprite[ints_2], 0);
            l_usedSprite.RemoveAt(ints_2);
        }
        StartCoroutine("IEBaggageMoveStart");
    }

    public void ScanBaggege()
    {
        StartCoroutine("IEScanBaggage");
    }

    public void ScanPlayer()
    {
        StartCoroutine("IEScanPlayer");
    }

    public void DoneScane()
    {
        StartCoroutine("IEDoneScaneBaggage");
    }

    //Движение багажа после скана.
    IEnumerator IEDoneScaneBaggage()
    {
        // Lasts about 1/_speed seconds. y eases toward -2 by 0.5·deltaTime of the gap per frame,
        // under 1% at 60 fps, so it slows near the end and need not arrive. Scale follows
        // _scaleCurve_1 and is then fixed at 0.7.
        float _step = 0;
        while(_step < 1)
        {
            _step += _speed * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, -2, transform.localPosition.z), 0.5f * Time.deltaTime);
            transform.localScale = new Vector3(_scaleCurve_1.Evaluate(_step), _scaleCurve_1.Evaluate(_step), 1);
            yield return null;
        }
        transform.localScale = new Vector3(0.7f, 0.7f, 1);
    }

    IEnumerator IEScanPlayer()
    {

        // Two waits of about 1.43 s each (1 / 0.7) space out the reveal: subjects 3 and 4 after
        // the first wait, subject 5 after the second.
        float _step = 0;
        while(_step < 1)
        {
            _step += 0.7f * Time.deltaTime;
            yield return null;
        }

        c_subjects[3].ScanBaggage();
        c_subjects[4].ScanBaggage();

        _step = 0;
        while (_step < 1)
        {
            _step += 0.7f * Time.deltaTime;
            yield return null;
        }

        c_subjects[5].ScanBaggage();
    }

    //Скан багажа при первом сканировании.
    IEnumerator IEScanBaggage()
    {
        bool saund = false;
        float _step = 0;
        float _zEnd = transform.localPosition.z;
        while (_step < 1)
        {
            // The whole scan lasts about 2.5 s (1 / 0.4). The sound fires once, at step 0.2 or
            // about 0.5 s in, guarded by saund.
            _step += 0.4f * Time.deltaTime;
            if (_step > 0.2f && !saund)
            {
                C_Audio.f_PlayOneShot(32);
                saund = true;
            }
            // z goes from the starting z to 1.44 less by the end, while y and scale come from
            // their curves.
            transform.localPosition = new Vector3(transform.localPosition.x, _yMoveCurve.Evaluate(_step), _zEnd + _step * -1.44f);
            transform.localScale = new Vector3(_scaleCurve_0.Evaluate(_step), _scaleCurve_0.Evaluate(_step), 1);
            
            yield return null;
        }

        c_subjects[0].ScanBaggage();
        c_subjects[1].ScanBaggage();
        c_subjects[2].ScanBaggage();
        c_scaner.LightActiv(0, 0);
    }

    //Начало движения багажа.
    IEnumerator IEBaggageMoveStart()
    {
        // x follows _xMoveCurve over about 1/_speed seconds with z held at -4.5. After the sound,
        // a wait of about 1.25 s (1 / 0.8) comes before the controller is asked to check the bag.
        float _step = 0;
        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;
            transform.localPosition = new Vector3(_xMoveCurve.Evaluate(_step), transform.localPosition.y, -4.5f);
            yield return null;
        }
        C_Audio.f_PlayOneShot(35);

        _step = 0;
        while (_step < 1)
        {
            _step += 0.8f * Time.deltaTime;
            yield return null;
        }
        c_tamognyController.CheckBaggage();
    }

}
