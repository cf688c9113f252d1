using System.Collections;
using UnityEngine;

/// <summary>
/// Aircraft washing: four tools in a fixed order, sponge, washcloth, shower and drying cloth, each
/// unlocked on the tray when the one before is done.
/// </summary>
public class C_WashingAircraft : MonoBehaviour
{
    [SerializeField]
    private C_GameMananger c_gameMananger;
    [SerializeField]
    private C_InstrumentSelection[] c_instrumentSelection;
    [SerializeField]
    private C_CleaningInstrument c_cleaningInstrument;
    [SerializeField]
    private C_WashclothInstrument c_washclothInstrument;
    [SerializeField]
    private C_ShowerInstrument c_showerInstrument;
    [SerializeField]
    private C_RegInstrument c_regInstrument;
    [SerializeField]
    private C_IconMoved c_iconMoved;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private GameObject[] mh_instrument;

    private int _instrumentId;
    private int _count;

    public void StartGame()
    {
        _count = 0;
        mh_instrument[0].SetActive(false);
        mh_instrument[1].SetActive(false);
        mh_instrument[2].SetActive(false);
        mh_instrument[3].SetActive(false);
    }

    public void ActivGame()
    {
        c_iconMoved.StartGame();
        c_instrumentSelection[0].StartGame();
        c_instrumentSelection[1].StartGame();
        c_instrumentSelection[2].StartGame();
        c_instrumentSelection[3].StartGame();
        c_instrumentSelection[_count].Activ();
        c_iconMoved.ActivIcons();
    }

    public void SelectionInstrument(int id)
    {
        _instrumentId = id;
        c_iconMoved.DiectivIcons();
        mh_instrument[id].SetActive(true);
        switch (id)
        {
            case 0:
                c_cleaningInstrument.StartGame();
                break;
            case 1:
                c_washclothInstrument.StartGame();
                break;
            case 2:
                c_showerInstrument.StartGame();
                break;
            case 3:
                c_regInstrument.StartGame();
                break;
        }
    }

    /// <summary>
    /// Called by a tool as it leaves: marks its icon used and unlocks the next one. After the fourth
    /// the stage ends.
    /// </summary>
    public void NextInstrument()
    {
        c_iconMoved.ActivIcons();
        c_instrumentSelection[_instrumentId].UsedInstrument();
        _count++;
        if (_count < 4)
        {
            c_instrumentSelection[_count].Activ();
        }
        else if (_count == 4)
        {
            StartCoroutine("IEDoneLevel");
        }
    }

    private IEnumerator IEDoneLevel()
    {
        // About 2 s, so the last done mark appears before the icons leave.
        float _step = 1f;
        while (_step > 0f)
        {
            _step -= 0.5f * Time.deltaTime;
            yield return null;
        }
        c_iconMoved.DiectivIcons();
        c_particle.DoneLevel();
        C_Audio.f_PlayOneShot(C_Audio.ef_lets_do_it_again);
        c_gameMananger.NextLevel(5);
    }

    public void DiectivGame()
    {
        StopAllCoroutines();
    }
}
