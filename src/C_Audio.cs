/*
 * Central static sound player. f_Init must run once before anything else: it stores the instance
 * in mc_this, finds seven AudioSources by scene object name, and loads every clip from Resources
 * into two static arrays. Callers then use static methods with integer indices into those arrays,
 * and each category of sound has its own source: music with a fade-out and fade-in swap, effect
 * one-shots, a background one-shot at a set volume, a rate-limited repeated sound, two play/stop
 * sources and a delayed animal voice. Music changes are kept one at a time through the
 * _isWorkMusicCurva flag.
 */
using UnityEngine;
using System.Collections;

public class C_Audio : MonoBehaviour
{
    public enum AnimalType { Hippo, Croko, Elephant };
    public enum AnimalPol { Father, Mother, Son, Daughter };

    /// <summary>
    /// Set in f_Init. Static methods start their music fades and animal delays as coroutines on
    /// this instance, so they fail until f_Init has run.
    /// </summary>
    public static C_Audio mc_this;
    /// <summary>
    /// Slots 0–9 hold background music and 10–16 general effects, followed by one block per stage
    /// folder up to slot 77. The length must stay one more than the highest index loaded in f_Init.
    /// </summary>
    public static AudioClip [] mmp_clip = new AudioClip[78];
    /// <summary>
    /// Three species, four family roles and three clips each give 36 slots, filled in that nesting
    /// order by f_AddAudioPlayer.
    /// </summary>
    public static AudioClip[] mmp_clipAnimal = new AudioClip[36];
    // Registration-stage sounds by name, as indices into mmp_clip.
    public const int ef_button = 19, ef_plan = 18, ef_money = 20, ef_stamp = 30, ef_stapler = 29;
    public const int ef_paper_in_out = 13, ef_paper_in_out_appear = 26, ef_lets_do_it_again = 14;

    /// <summary>
    /// One source per category, so stopping or changing one category never cuts sounds playing on
    /// another.
    /// </summary>
    private static AudioSource au_music;
    private static AudioSource au_sound;
    private static AudioSource au_soundBg;
    private static AudioSource au_soundLoop;
    private static AudioSource au_soundLoopVolume;
    private static AudioSource au_soundPeriod;
    private static AudioSource au_soundAnimal;
    /// <summary>
    /// Settings for f_PlayPeriod: the clip index, the minimum gap in seconds and the Time.time of
    /// the last start.
    /// </summary>
    private static int m_indexClip;
    private static float m_timePeriod;
    private static float m_timePeriodSteck;

    /// <summary>
    /// True while PlayMusic is fading. f_PlayMusic checks it so a second fade never runs on
    /// au_music at the same time.
    /// </summary>
    private static bool _isWorkMusicCurva = false;


    public void f_Init()
    {
        mc_this = this;
        // Each name must match a scene object exactly. A missing object makes its line throw, and
        // an object without an AudioSource leaves the field null until first use.
        au_music = GameObject.Find("au_music").GetComponent<AudioSource>();
        au_sound = GameObject.Find("au_sound").GetComponent<AudioSource>();
        au_soundBg = GameObject.Find("au_soundBg").GetComponent<AudioSource>();
        au_soundLoop = GameObject.Find("au_soundLoop").GetComponent<AudioSource>();
        au_soundLoopVolume = GameObject.Find("au_soundLoopVolume").GetComponent<AudioSource>();
        au_soundPeriod = GameObject.Find("au_soundPeriod").GetComponent<AudioSource>();
        au_soundAnimal = GameObject.Find("au_soundAnimal").GetComponent<AudioSource>();

        // Paths are relative to a Resources folder and have no file extension. A path that matches
        // nothing leaves that slot null.
        mmp_clip[0] = Resources.Load<AudioClip>("Saund/0_Bg/1_Start");
        mmp_clip[1] = Resources.Load<AudioClip>("Saund/0_Bg/2_Registration");
        mmp_clip[2] = Resources.Load<AudioClip>("Saund/0_Bg/3_Tamogny");
        mmp_clip[3] = Resources.Load<AudioClip>("Saund/0_Bg/4_Sorting");
        mmp_clip[4] = Resources.Load<AudioClip>("Saund/0_Bg/5_Repair");
        mmp_clip[5] = Resources.Load<AudioClip>("Saund/0_Bg/6_Washing");
        mmp_clip[6] = Resources.Load<AudioClip>("Saund/0_Bg/7_Aircraft");
        mmp_clip[7] = Resources.Load<AudioClip>("Saund/0_Bg/8_Cabina");
        mmp_clip[8] = Resources.Load<AudioClip>("Saund/0_Bg/9_Bagage");
        mmp_clip[9] = Resources.Load<AudioClip>("Saund/0_Bg/10_Taxi");

        mmp_clip[10] = Resources.Load<AudioClip>("Saund/1_Other/0_Button");
        mmp_clip[11] = Resources.Load<AudioClip>("Saund/1_Other/1_Choise");
        mmp_clip[12] = Resources.Load<AudioClip>("Saund/1_Other/2_Walk_Loop");
        mmp_clip[13] = Resources.Load<AudioClip>("Saund/1_Other/3_Done");
        mmp_clip[14] = Resources.Load<AudioClip>("Saund/1_Other/4_DoneLevel");
        mmp_clip[15] = Resources.Load<AudioClip>("Saund/1_Other/5_Particle");
        mmp_clip[16] = Resources.Load<AudioClip>("Saund/1_Other/6_Aircraft");

        mmp_clip[17] = Resources.Load<AudioClip>("Saund/2_Registartion/0_MapScale");
        mmp_clip[18] = Resources.Load<AudioClip>("Saund/2_Registartion/1_MapMove");
        mmp_clip[19] = Resources.Load<AudioClip>("Saund/2_Registartion/3_Country");
        mmp_clip[20] = Resources.Load<AudioClip>("Saund/2_Registartion/4_KassaSetPrice");
        mmp_clip[21] = Resources.Load<AudioClip>("Saund/2_Registartion/5_KassaMove");
        mmp_clip[22] = Resources.Load<AudioClip>("Saund/2_Registartion/6_KassaOpen");
        mmp_clip[23] = Resources.Load<AudioClip>("Saund/2_Registartion/7_Bancnotes");
        mmp_clip[24] = Resources.Load<AudioClip>("Saund/2_Registartion/8_BancnotesMove");
        mmp_clip[25] = Resources.Load<AudioClip>("Saund/2_Registartion/9_BancnotesBack");
        mmp_clip[26] = Resources.Load<AudioClip>("Saund/2_Registartion/10_StartPasport");
        mmp_clip[27] = Resources.Load<AudioClip>("Saund/2_Registartion/11_TicketMove");
        mmp_clip[28] = Resources.Load<AudioClip>("Saund/2_Registartion/12_Reminder");
        mmp_clip[29] = Resources.Load<AudioClip>("Saund/2_Registartion/13_PrittingDown");
        mmp_clip[30] = Resources.Load<AudioClip>("Saund/2_Registartion/14_PrittingOk");       
        mmp_clip[31] = Resources.Load<AudioClip>("Saund/2_Registartion/15_PrittingNot");

        mmp_clip[32] = Resources.Load<AudioClip>("Saund/3_Tamogny/0_Scaner");
        mmp_clip[33] = Resources.Load<AudioClip>("Saund/3_Tamogny/1_LampaGreen");      
        mmp_clip[34] = Resources.Load<AudioClip>("Saund/3_Tamogny/2_LampaRed");       
        mmp_clip[35] = Resources.Load<AudioClip>("Saund/3_Tamogny/3_Baggage");
        mmp_clip[36] = Resources.Load<AudioClip>("Saund/3_Tamogny/4_Korzina");
        mmp_clip[37] = Resources.Load<AudioClip>("Saund/3_Tamogny/5_Korzina2");
        mmp_clip[38] = Resources.Load<AudioClip>("Saund/3_Tamogny/6_ItemDown");
        mmp_clip[39] = Resources.Load<AudioClip>("Saund/3_Tamogny/7_ButClick");

        mmp_clip[40] = Resources.Load<AudioClip>("Saund/4_Sorting/0_Conveyor");
        mmp_clip[41] = Resources.Load<AudioClip>("Saund/4_Sorting/1_Baggage");       
        mmp_clip[42] = Resources.Load<AudioClip>("Saund/4_Sorting/2_Mehanizm");      
        mmp_clip[43] = Resources.Load<AudioClip>("Saund/4_Sorting/3_MehanizmReturn");
        mmp_clip[44] = Resources.Load<AudioClip>("Saund/4_Sorting/4_BaggageOK");

        mmp_clip[45] = Resources.Load<AudioClip>("Saund/5_RepairAircraft/0_PanelMove");
        mmp_clip[46] = Resources.Load<AudioClip>("Saund/5_RepairAircraft/1_Scaner");
        mmp_clip[47] = Resources.Load<AudioClip>("Saund/5_RepairAircraft/2_ScanerWork");
        mmp_clip[48] = Resources.Load<AudioClip>("Saund/5_RepairAircraft/3_Wire");
        mmp_clip[49] = Resources.Load<AudioClip>("Saund/5_RepairAircraft/4_Svarka");
        mmp_clip[50] = Resources.Load<AudioClip>("Saund/5_RepairAircraft/5_PumpWork");
        mmp_clip[51] = Resources.Load<AudioClip>("Saund/5_RepairAircraft/6_FuelWork");

        mmp_clip[52] = Resources.Load<AudioClip>("Saund/6_WashingAircraft/0_CleaningWork");
        mmp_clip[53] = Resources.Load<AudioClip>("Saund/6_WashingAircraft/1_Washcloth");       
        mmp_clip[54] = Resources.Load<AudioClip>("Saund/6_WashingAircraft/2_Shower");
        mmp_clip[55] = Resources.Load<AudioClip>("Saund/6_WashingAircraft/3_Reg");

        mmp_clip[56] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/0_ToyDown");
        mmp_clip[57] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/1_ToyDrop");
        mmp_clip[58] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/2_WrongBox");
        mmp_clip[59] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/3_Pulecoc");
        mmp_clip[60] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/4_Washing");
        mmp_clip[61] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/5_Brush");
        mmp_clip[62] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/6_DorOpen");
        mmp_clip[63] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/7_Ticket");
        mmp_clip[64] = Resources.Load<AudioClip>("Saund/7_AircraftCleaning/8_Sidayn");

        mmp_clip[65] = Resources.Load<AudioClip>("Saund/8_Cadina/0_Reg");
        mmp_clip[66] = Resources.Load<AudioClip>("Saund/8_Cadina/1_Bolt");
        mmp_clip[67] = Resources.Load<AudioClip>("Saund/8_Cadina/2_BoltWork");
        mmp_clip[68] = Resources.Load<AudioClip>("Saund/8_Cadina/3_Screwdriver");
        mmp_clip[69] = Resources.Load<AudioClip>("Saund/8_Cadina/4_Tumbler");
        mmp_clip[70] = Resources.Load<AudioClip>("Saund/8_Cadina/5_Go");

        mmp_clip[71] = Resources.Load<AudioClip>("Saund/9_Bagage/0_BagageNot");
        mmp_clip[72] = Resources.Load<AudioClip>("Saund/9_Bagage/1_WalkBagage");

        mmp_clip[73] = Resources.Load<AudioClip>("Saund/10_Taxi/0_Dor");
        mmp_clip[74] = Resources.Load<AudioClip>("Saund/10_Taxi/1_Car");
        mmp_clip[75] = Resources.Load<AudioClip>("Saund/10_Taxi/2_CarDorOpen");
        mmp_clip[76] = Resources.Load<AudioClip>("Saund/10_Taxi/3_CarDorClose");
        mmp_clip[77] = Resources.Load<AudioClip>("Saund/10_Taxi/4_CarOn");

        f_AddAudioPlayer();
    }

    /// <summary>
    /// Each species takes 12 consecutive slots and each role 3 within them, so the index is
    /// species*12 + role*3 + clip. For example, the crocodile mother clips are at 12+3 to 12+5,
    /// that is 15–17.
    /// </summary>
    private void f_AddAudioPlayer()
    {
        mmp_clipAnimal[0] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Father_0");
        mmp_clipAnimal[1] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Father_1");
        mmp_clipAnimal[2] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Father_2_0");
        mmp_clipAnimal[3] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Mother_0");
        mmp_clipAnimal[4] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Mother_1");
        mmp_clipAnimal[5] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Mother_2_0");
        mmp_clipAnimal[6] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Son_0");
        mmp_clipAnimal[7] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Son_1");
        mmp_clipAnimal[8] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Son_2_0");
        mmp_clipAnimal[9] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Doughter_0");
        mmp_clipAnimal[10] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Doughter_1");
        mmp_clipAnimal[11] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Hippo/Hippo_Doughter_2_0");

        mmp_clipAnimal[12] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Father_0");
        mmp_clipAnimal[13] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Father_1");
        mmp_clipAnimal[14] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Father_2_0");
        mmp_clipAnimal[15] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Mother_0");
        mmp_clipAnimal[16] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Mother_1");
        mmp_clipAnimal[17] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Mother_2_0");
        mmp_clipAnimal[18] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Son_0");
        mmp_clipAnimal[19] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Son_1");
        mmp_clipAnimal[20] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Son_2_0");
        mmp_clipAnimal[21] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Doughter_0");
        mmp_clipAnimal[22] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Doughter_1");
        mmp_clipAnimal[23] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Crocodil/Crocodile_Doughter_2_0");
        
        mmp_clipAnimal[24] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Father_0");
        mmp_clipAnimal[25] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Father_1");
        mmp_clipAnimal[26] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Father_2_0");
        mmp_clipAnimal[27] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Mother_0");
        mmp_clipAnimal[28] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Mother_1");
        mmp_clipAnimal[29] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Mother_2_0");
        mmp_clipAnimal[30] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Son_0");
        mmp_clipAnimal[31] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Son_1");
        mmp_clipAnimal[32] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Son_2_0");
        mmp_clipAnimal[33] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Doughter_0");
        mmp_clipAnimal[34] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Doughter_1");
        mmp_clipAnimal[35] = Resources.Load<AudioClip>("Saund/11_Sound_Player/Elephant/Elefant_Doughter_2_0");
    }

    /// <summary>
    /// With no fade running, the swap starts at once. During a fade, any earlier waiter is stopped
    /// and a new one started, so only the latest request plays. For example, with three requests
    /// during one fade, only the third runs once the fade ends.
    /// </summary>
    public static void f_PlayMusic(int _indexMusic)
    {
        if (!_isWorkMusicCurva)
        {
            mc_this.StartCoroutine("PlayMusic", _indexMusic);            
        }
        else
        {
            // Stopping by name works because the waiter was started by name. This stops only
            // waiters, never the PlayMusic fade in progress.
            mc_this.StopCoroutine("IsWorkMusicCurva");
            mc_this.StartCoroutine("IsWorkMusicCurva", _indexMusic);
        }
    }
    /// <summary>
    /// Polls once per frame until PlayMusic clears the flag, then hands the index on.
    /// </summary>
    private IEnumerator IsWorkMusicCurva(int _indexMusic)
    {
        while (_isWorkMusicCurva)
        {
            yield return null;
        }
        mc_this.StartCoroutine("PlayMusic", _indexMusic);
    }

    private IEnumerator PlayMusic(int _indexMusic)
    {
        // Set first so that any call arriving during the swap is queued instead of starting a
        // second fade.
        _isWorkMusicCurva = true;
        float _step = 1f;
        // The volume at the start is the target both fades scale. For example, with volume 0.8 at
        // step 0.25, the source plays at 0.2.
        float _volume = au_music.volume;
        while (_step > 0)
        {
            // Half a unit per second, so fading out from step 1 takes about two seconds.
            _step -= Time.deltaTime * 0.5f;
            au_music.volume = _step * _volume;
            yield return null;
        }
        au_music.Stop();
        au_music.clip = mmp_clip[_indexMusic];
        au_music.Play();

        // The new clip is already playing at the faded-out level, so these 0.377 seconds stay
        // nearly silent before the fade-in.
        yield return new WaitForSeconds(0.377f);
        _step = 0;
        while (_step < 1f)
        {
            // At 0.8 per second, the fade-in takes about 1.25 seconds.
            _step += Time.deltaTime * 0.8f;
            au_music.volume = _step * _volume;
            yield return null;
        }
        // The last step can pass 1, so the exact starting volume is restored here.
        au_music.volume = _volume;
        // Cleared last; any waiting IsWorkMusicCurva sees this on its next frame and starts the
        // next swap.
        _isWorkMusicCurva = false;
    }

    public static void f_PlayOneShot(int _index)
    {
        // PlayOneShot lets clips overlap on the shared effects source. The index must be between 0
        // and 77.
        au_sound.PlayOneShot(mmp_clip[_index]);
    }

    public static void f_PlayOneShotBg(int _index, float _volume)
    {
        // This is the source's volume, so it also scales any earlier one-shots still sounding from
        // au_soundBg.
        au_soundBg.volume = _volume;
        au_soundBg.PlayOneShot(mmp_clip[_index]);
    }
    public static void f_StopOneShotBg()
    {
        // Stop cuts every one-shot still playing on this source.
        au_soundBg.Stop();
    }

    /// <summary>
    /// Setting the last start to 0 lets the next f_PlayPeriod call play as soon as Time.time has
    /// passed the period.
    /// </summary>
    public static void f_SetPeriod(int _indexClip, float _period)
    {
        m_indexClip = _indexClip;
        m_timePeriod = _period;
        m_timePeriodSteck = 0;
        au_soundPeriod.clip = mmp_clip[m_indexClip];
    }
    /// <summary>
    /// Meant to be called repeatedly, for example every frame. With period 0.5 and the last start
    /// at 10.0, calls up to 10.5 do nothing. The first call after that restarts the clip from its
    /// beginning and records the new time.
    /// </summary>
    public static void f_PlayPeriod()
    {
        if (m_timePeriodSteck + m_timePeriod < Time.time)
        {
            m_timePeriodSteck = Time.time;
            au_soundPeriod.Play();
        }              
    }
    public static void f_StopPeriod()
    {
        au_soundPeriod.Stop();
    }

    public static void f_PlayLoop(int _index)
    {
        // Setting the clip and calling Play restarts from the beginning, even if the same clip is
        // already playing.
        au_soundLoop.clip = mmp_clip[_index];
        au_soundLoop.Play();
    }
    public static void f_StopLoop()
    {
        au_soundLoop.Stop();
    }

    public static void f_SetLoopVolume(int _index, float _volume)
    {
        // Only prepares the volume and clip; nothing sounds until f_PlayLoopVolume.
        au_soundLoopVolume.volume = _volume;
        au_soundLoopVolume.clip = mmp_clip[_index];
    }
    public static void f_PlayLoopVolume()
    {
        au_soundLoopVolume.Play();
    }
    public static void f_StopLoopVolume()
    {
        au_soundLoopVolume.Stop();
    }

    public static void f_PlayAnimal(AnimalType _typeAnimal, AnimalPol _typePol, int _idAnimaIddle, float _waiting)
    {
        // If a voice is still playing, the request is dropped with a console message. The clip
        // index comes from C_PlayerAudio.f_SaundId. isPlaying stays false during the delay, so
        // another call in that window sets a new clip and starts another delayed Play.
        if (!au_soundAnimal.isPlaying)
        {
            au_soundAnimal.clip = mmp_clipAnimal[C_PlayerAudio.f_SaundId(_typeAnimal, _typePol, _idAnimaIddle)];
            mc_this.StartCoroutine("PlayAnimal", _waiting);
        }
        else
        {
            print("Sourse busy");
        }
    }
    public static void f_StopPlayAnimal()
    {
        au_soundAnimal.Stop();
        // The clip is cleared as well as stopped, so the source holds nothing until the next
        // f_PlayAnimal.
        au_soundAnimal.clip = null;
    }
    /// <summary>
    /// Waits the given seconds and then plays whichever clip the source holds at that moment.
    /// </summary>
    private IEnumerator PlayAnimal(float _waiting)
    {
        yield return new WaitForSeconds(_waiting);
        au_soundAnimal.Play();
        yield return null;
    }
}
