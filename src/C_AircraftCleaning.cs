/*
 * Runs an aircraft-cabin cleaning minigame in stages. StartGame sets the static mc_this that the
 * dust, puddle, garbage and brush scripts reach, and gives the bar a turn-based maximum of 9.
 * ActivGame starts the helper scripts, picks random background and seat sprites, lays out the
 * garbage and slides the two buckets in. Each piece binned adds one to the bar, and a full bar
 * slides the buckets out and drains it. Tool icons then unlock one at a time in array order,
 * SetInstrumentId starts the picked tool, and after four tools c_activPlayer takes over with a
 * maximum of 4.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Уборка салона самолета.
/// </summary>
public class C_AircraftCleaning : MonoBehaviour
{
    [SerializeField]
    private C_GameMananger c_gameMananger;
    [SerializeField]
    private C_Garbage[] c_garbage;
    [SerializeField]
    private C_InstruentSelection_1[] c_instrumentSelection;
    [SerializeField]
    private C_BrushInstrument c_brushInstrument;
    [SerializeField]
    private C_PulecocInstrument c_pulecocInstrument;
    [SerializeField]
    private C_WashingInstrument c_washingInstrument;
    [SerializeField]
    private C_Reg c_regInstrument;
    [SerializeField]
    private C_IconMoved c_iconMoved;
    [SerializeField]
    private C_BorderAuto[] c_borderAuto;
    [SerializeField]
    private C_ActivPlayer c_activPlayer;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private C_Spiderweb[] mmh_spiders;
    [SerializeField]
    private C_Puddle[] mmh_bubles;
    [SerializeField]
    private C_Dust[] mmh_dust;

    [SerializeField]
    private GameObject mh_garbageParent;
    [SerializeField]
    private GameObject[] mh_spiderweb;
    [SerializeField]
    private GameObject[] mh_instrument;
    [SerializeField]
    private Transform[] mh_bucket;

    [SerializeField]
    private SpriteRenderer mh_fonSpriteRenderer;
    [SerializeField]
    private SpriteRenderer[] mh_armchairSpriteRenderer;

    [SerializeField]
    private Sprite[] ms_fonSprite;
    [SerializeField]
    private Sprite[] ms_armchairSprite;

    [SerializeField]
    private AnimationCurve[] ac_bucketMuve;
    [SerializeField]
    private AnimationCurve ac_progressBarAdd;
    [SerializeField]
    private AnimationCurve ac_clearBar;
    private int _countGarbage;
    /// <summary>
    /// Id of the tool last picked in SetInstrumentId; NextInstrument uses it to mark that tool's
    /// icon as used.
    /// </summary>
    private int _instrumentId;
    /// <summary>
    /// Number of tools finished so far, which doubles as the index of the next icon to unlock;
    /// reaching 4 ends the tool stage.
    /// </summary>
    private int _count;

    /// <summary>
    /// Экземпляр скрипта.
    /// </summary>
    public static C_AircraftCleaning mc_this;

    /// <summary>
    /// Прогрес бар, числовой.
    /// </summary>
    [SerializeField]
    public C_AircraftCleaningProgress mc_progress;

    private Vector3 _sale = new Vector3(0f, 1f, 1f);

    /// <summary>
    /// Запуск игры.
    /// </summary>
    public void StartGame()
    {
        // The other scripts reach this instance through mc_this, so StartGame has to run before
        // any of them calls it.
        mc_this = this;
        // Turn-based with a maximum of 9: each correctly binned garbage piece adds 1 through
        // f_AddValue, so the ninth one fills the bar.
        mc_progress.f_SetMaxValue(9f, true);

        // Buckets start at fixed x positions; IEActivGame then moves their x along ac_bucketMuve.
        mh_bucket[0].localPosition = new Vector3(-0.5f, -0.7f, -2);
        mh_bucket[1].localPosition = new Vector3(0.5f, -0.7f, -2);
        _countGarbage = 0;
        _count = 0;

        // All four tool objects stay hidden until SetInstrumentId shows the one picked.
        mh_instrument[0].SetActive(false);
        mh_instrument[1].SetActive(false);
        mh_instrument[2].SetActive(false);
        mh_instrument[3].SetActive(false);
    }
    /// <summary>
    /// Включение игры.
    /// </summary>
    public void ActivGame()
    {
        c_iconMoved.StartGame();
        c_borderAuto[0].StartGame();
        c_borderAuto[1].StartGame();
        c_borderAuto[2].StartGame();
        c_activPlayer.StartGame();


        // Every icon is locked first, then only the one at _count, which is 0 after StartGame, is
        // unlocked.
        c_instrumentSelection[0].StartGame();
        c_instrumentSelection[1].StartGame();
        c_instrumentSelection[2].StartGame();
        c_instrumentSelection[3].StartGame();
        c_instrumentSelection[_count].Activ();
        // Random.Range with int bounds excludes the upper one, so any sprite index can come up;
        // the sprite arrays must not be empty.
        var _idFon = Random.Range(0, ms_fonSprite.Length);
        mh_fonSpriteRenderer.sprite = ms_fonSprite[_idFon];
        var _idArmchair = Random.Range(0, ms_armchairSprite.Length);
        // The same index is used for both seat renderers so the two seats match.
        mh_armchairSpriteRenderer[0].sprite = ms_armchairSprite[_idArmchair];
        mh_armchairSpriteRenderer[1].sprite = ms_armchairSprite[_idArmchair];

        for (int i = 0; i < mmh_spiders.Length; i++)
        {
            mmh_spiders[i].f_Reset();
        }

        for (int i = 0; i < c_garbage.Length; i++)
        {
            c_garbage[i].StartGame(mh_garbageParent);
        }
        StartCoroutine("IEActivGame");
    }
    /// <summary>
    /// Slides both buckets in: _step rises 0.8 per second, so the motion takes about 1.25 s, and
    /// the sound from f_ShowingBox fires 0.55 s in through Invoke.
    /// </summary>
    System.Collections.IEnumerator IEActivGame()
    {
        Invoke("f_ShowingBox", 0.55f);
        float _step = 0f;
        while (_step < 1f)
        {
            _step += 0.8f * Time.deltaTime;
            mh_bucket[0].localPosition = new Vector3(ac_bucketMuve[0].Evaluate(_step), -0.7f, -2);
            mh_bucket[1].localPosition = new Vector3(ac_bucketMuve[1].Evaluate(_step), -0.72f, -2);
            yield return null;
        }
    }
    void f_ShowingBox()
    {
       C_Audio.f_PlayOneShot(36);
    }
    /// <summary>
    /// Остановка визуальной обратной связи для мусора.
    /// </summary>
    public void ActivGarbage()
    {
        // Called when any garbage piece is grabbed, so every piece stops its size pulse, not only
        // the one held.
        for (int i = 0; i < c_garbage.Length; i++)
        {
            c_garbage[i].SizeScallerStop();
        }
    }

    public void f_Progress_Pulisos()
    {
        mc_progress.f_SetValue(f_GetProgressX());
    }
    /// <summary>
    /// Value is 4 minus the summed X scales of the four webs: four webs at scale 1 give 0, and it
    /// climbs as they shrink.
    /// </summary>
    float f_GetProgressX()
    {
        return 4f - (mmh_spiders[0].f_GetScaleX() + mmh_spiders[1].f_GetScaleX() + mmh_spiders[2].f_GetScaleX() + mmh_spiders[3].f_GetScaleX());
    }
    public void f_Progress_Bubles(bool _isStart_OpacityValue_0)
    {
        mc_progress.f_SetValue(GetOpacityBuble(_isStart_OpacityValue_0));
    }
    /// <summary>
    /// With true the value is the summed foam opacity of the three puddles, rising as foam appears;
    /// with false it is 3 minus that sum, rising as foam is wiped. Example: foam at 1, 1 and 0.5
    /// gives 2.5 with true and 0.5 with false.
    /// </summary>
    float GetOpacityBuble(bool _isStart_OpacityValue_0)
    {
        if (_isStart_OpacityValue_0)
        {
            return mmh_bubles[0].f_GetOpacityBuble() + mmh_bubles[1].f_GetOpacityBuble() + mmh_bubles[2].f_GetOpacityBuble();
        }
        else
        {
            return 3f - (mmh_bubles[0].f_GetOpacityBuble() + mmh_bubles[1].f_GetOpacityBuble() + mmh_bubles[2].f_GetOpacityBuble());
        }
    }
    public void f_Progress_Dust()
    {
        mc_progress.f_SetValue(f_GetDustOpacity());
    }
    /// <summary>
    /// Value is 4 minus the summed alpha of the four dust patches; with the maximum of 4 set by
    /// C_BrushInstrument, two patches gone and two at 0.5 give 3, a bar at 0.75.
    /// </summary>
    float f_GetDustOpacity()
    {
        return 4f - (mmh_dust[0].f_Getopacity() + mmh_dust[1].f_Getopacity() + mmh_dust[2].f_Getopacity() + mmh_dust[3].f_Getopacity());
    }
    /// <summary>
    /// Активация инструмента, когда один использован.
    /// </summary>
    public void NextInstrument()
    {
        c_iconMoved.ActivIcons();
        // Marks the used tool's icon, then either unlocks the icon at the new _count or, on the
        // fourth tool, starts the hand-over; calls past four do nothing.
        c_instrumentSelection[_instrumentId].UsedInstrument();
        _count++;
        if(_count < 4)
        {
            c_iconMoved.ActivIcons();
            c_instrumentSelection[_count].Activ();
        }
        else if(_count == 4)
        {
            StartCoroutine("IEActivPlayer");
        }
    }
    /// <summary>
    /// After a 2.1 s pause the bar is reset to a turn-based maximum of 4 and c_activPlayer takes
    /// over.
    /// </summary>
    System.Collections.IEnumerator IEActivPlayer()
    {
        yield return new WaitForSeconds(2.1f);
        c_iconMoved.DiectivIcons();
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        mc_progress.f_SetMaxValue(4f, true);
        c_activPlayer.ActivGame();
    }
    /// <summary>
    /// Активация выбраного инструмента.
    /// </summary>
    /// <param name="id">ID инструмента.</param>
    public void SetInstrumentId(int id)
    {
        // The id is kept for NextInstrument to index c_instrumentSelection. Ids 0 to 3 map to the
        // pulecoc, washing, reg and brush tools; any other id only hides the icons.
        _instrumentId = id;
        c_iconMoved.DiectivIcons();
        switch (id)
        {
            case 0:
                mh_instrument[0].SetActive(true);
                c_pulecocInstrument.StartGame();
                break;
            case 1:
                mh_instrument[1].SetActive(true);
                c_washingInstrument.StartGame();
                break;
            case 2:
                mh_instrument[2].SetActive(true);
                c_regInstrument.StartGame();
                break;
            case 3:
                mh_instrument[3].SetActive(true);
                c_brushInstrument.StartGame();
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Запуск следующего уровня.
    /// </summary>
    public void NextLevel()
    {
        C_Audio.f_PlayOneShot(C_Audio.ef_lets_do_it_again);
        c_particle.DoneLevel();
        c_gameMananger.NextLevel(6);
    }

    /// <summary>
    /// Called by a garbage piece when its f_AddValue call fills the bar.
    /// </summary>
    public void f_IEDiactivKorzina()
    {
        StartCoroutine("IEDiactivKorzina");
    }
    /// <summary>
    /// Runs the bucket curves backwards from 1 to 0 over about 1.25 s, then shows the icons and
    /// calls f_Deactive each frame until it reports the bar empty.
    /// </summary>
    System.Collections.IEnumerator IEDiactivKorzina()
    {
        C_Audio.f_PlayOneShot(36);
        float _step = 1f;
        while (_step > 0f)
        {
            _step -= 0.8f * Time.deltaTime;
            mh_bucket[0].localPosition = new Vector3(ac_bucketMuve[0].Evaluate(_step), -0.7f, -2);
            mh_bucket[1].localPosition = new Vector3(ac_bucketMuve[1].Evaluate(_step), -0.72f, -2);
            yield return null;
        }
        c_iconMoved.ActivIcons();
        _step = 0f;
        while (!mc_progress.f_Deactive())
        {
            yield return null;
        }
    }
    /// <summary>
    /// Диактивация игры.
    /// </summary>
    public void DiectivGame()
    {
        // Stops only coroutines started on this component; the Invoke of f_ShowingBox and
        // coroutines on the other scripts are not affected.
        StopAllCoroutines();
    }
}
