/*
 * Runs one level at the ticket desk as a chain of coroutines. Each step ends by enabling the next
 * collider and pointing an arrow at it. A round goes: map button, zoom to a chosen country, a
 * random cash sum, the cash desk, a ticket, the printing button, then a passport that C_Stamp
 * closes by calling DiectivPrinting. _countTicket rises once per finished cash step. After the
 * fourth passport the level ends; otherwise the next player returns to the cash desk with the same
 * country and sum. mh_maskaCollider is kept active while the map and camera move, and is turned
 * off when the next input is expected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_KassaController : MonoBehaviour
{
    [SerializeField] C_GameMananger c_gameMananger;
    [SerializeField] C_Kassa c_kassa;
    [SerializeField] C_Pasport c_pasport;
    [SerializeField] C_Player c_player;
    [SerializeField] C_Ticket c_ticket;
    [SerializeField] C_Arrows c_arrows;
    [SerializeField] C_Particle c_particle;

    [SerializeField] Camera mh_camera;

    [SerializeField] GameObject mh_maskaCollider;
    [SerializeField] GameObject mh_mapButton;
    [SerializeField] GameObject[] mh_sitiButton;
    [SerializeField] GameObject mh_kassaParent;
    [SerializeField] GameObject mh_printingParent;

    [SerializeField] TextMesh mh_textKassa;
    [SerializeField] TextMesh mh_textTicket;

    [SerializeField] BoxCollider mh_mapCollider;
    [SerializeField] BoxCollider mh_kassaCollider;
    [SerializeField] BoxCollider mh_printingCollider;

    [SerializeField] Transform mh_map;
    [SerializeField] Transform mh_pasport;
    [SerializeField] Transform mh_printing;
    [SerializeField] Transform mh_mapButtonAnim;
    [SerializeField] Transform mh_kassaButtonAnim;
    [SerializeField] Transform mh_printingButtonAnim;


    [SerializeField] AnimationCurve _yMapPosStart;
    [SerializeField] AnimationCurve _cameraSize;
    [SerializeField] AnimationCurve _cameraSizeClik;
    [SerializeField] AnimationCurve _cameraPosX;
    [SerializeField] AnimationCurve _cameraPosY;
    [SerializeField] AnimationCurve _textSize;
    [SerializeField] AnimationCurve _pasportMove;
    [SerializeField] AnimationCurve _printingMove;
    [SerializeField] AnimationCurve ac_mapButtonScale;
    [SerializeField] AnimationCurve ac_mapButtonPosY;
    [SerializeField] AnimationCurve ac_printingButtonPosY;
    [SerializeField] AnimationCurve ac_kassaButtonScale;
    [SerializeField] AnimationCurve ac_kassaButtonScale_0;
    /// <summary>
    /// _speed acts as a rate per second: a loop that adds _speed * Time.deltaTime until the step
    /// reaches 1 lasts 1/_speed seconds, so 0.5 gives 2 seconds, and 0 keeps such a loop running
    /// without end.
    /// </summary>
    [SerializeField] [Range(0f, 2f)] float _speed;

    /// <summary>
    /// Set by ActivRegistration and handed to C_Pasport.StartGame as its third argument.
    /// </summary>
    int _idPlayer;
    /// <summary>
    /// Counts finished cash steps; reset in StartGame, shown on mh_textTicket, and compared with 5
    /// for the ticket and with 4 for the next-player branch.
    /// </summary>
    int _countTicket;

    /// <summary>
    /// Set by SelectСountry; each C_Stamp compares it with its own id to decide whether it is the
    /// correct stamp.
    /// </summary>
    public int _idCountry;
    /// <summary>
    /// Drawn once in IEMapClose and shown again for each later player of the level.
    /// </summary>
    int _cassaSuma;

    /// <summary>
    /// Puts the map above view, disables all three step colliders and parks the passport and
    /// printing pieces before resetting the ticket and cash desk; it starts no coroutine, as the
    /// first step comes from ActivRegistration.
    /// </summary>
    public void StartGame()
    {
        mh_map.localPosition = new Vector3(0, 3, -0.2f);
        mh_mapCollider.enabled = false;
        mh_kassaCollider.enabled = false;
        mh_printingCollider.enabled = false;

        mh_textKassa.text = string.Empty;
        _countTicket = 0;

        mh_pasport.localPosition = new Vector3(-3f, 0.4f, -4.8f);
        mh_printing.localPosition = new Vector3(3, 0, -5.1f);

        c_ticket.StartGame();
        c_kassa.StartGame();
    }
    /// <summary>
    /// Stopping by name before starting keeps a repeated call from running two copies of
    /// IEActivKassa.
    /// </summary>
    public void ActivRegistration(int id)
    {
        StopCoroutine("IEActivKassa");
        _idPlayer = id;
        StartCoroutine("IEActivKassa");
    }
    /// <summary>
    /// Disables the map collider so a second press cannot restart the sequence, then plays the
    /// button pulse, which itself starts IEMap.
    /// </summary>
    public void ActivMap()
    {
        StopCoroutine("IEMap");
        c_arrows.DiectivArrow();
        mh_maskaCollider.SetActive(true);
        mh_mapCollider.enabled = false;
        StartCoroutine("IEAnimationMap");
    }
    /// <summary>
    /// Stops the opening and any earlier closing of the map so the zoom starts fresh; idCountry
    /// must be a valid index into mh_sitiButton, since it places the particle here and the camera
    /// target in IEMapClose.
    /// </summary>
    public void SelectСountry(int idCountry)
    {
        C_Audio.f_PlayOneShot(C_Audio.ef_button);

        StopCoroutine("IEMap");
        StopCoroutine("IEMapClose");
        mh_maskaCollider.SetActive(true);
        _idCountry = idCountry;
        c_particle.ActivParticle(mh_sitiButton[idCountry].transform.position, -0.1f);
        StartCoroutine("IEMapClose");

    }
    /// <summary>
    /// Disables the cash collider so it answers once; IEAnimationKassa hands control to
    /// c_kassa.ActivKassa when its squash ends.
    /// </summary>
    public void ActivKassa()
    {
        c_arrows.DiectivArrow();
        StopCoroutine("IEMapClose");
        mh_kassaCollider.enabled = false;
        StartCoroutine("IEAnimationKassa");

    }
    /// <summary>
    /// The count is raised before the check, so the first call shows 1 and offers a ticket, as do
    /// counts 2 to 4.
    /// </summary>
    public void DiectivKassa()
    {
        _countTicket++;
        mh_textTicket.text = _countTicket.ToString();
        mh_textKassa.text = string.Empty;

        if (_countTicket < 5) c_ticket.Activ();
    }
    /// <summary>
    /// Called by C_Ticket when its finish animation ends.
    /// </summary>
    public void ActivPrindingCollider()
    {
        c_arrows.ActivArrow(mh_printingParent);
        mh_printingCollider.enabled = true;

    }
    /// <summary>
    /// _countTicket goes in as C_Pasport's second argument and _idPlayer as its third, so the
    /// passport picks the portrait and name by ticket count (1 to 4) within the sprite array chosen
    /// by _idPlayer.
    /// </summary>
    public void ActivPrinting()
    {

        c_arrows.DiectivArrow();
        mh_printingCollider.enabled = false;

        c_pasport.StartGame(_idCountry, _countTicket, _idPlayer);

        StartCoroutine("IEAnimationPritting");
    }
    /// <summary>
    /// Called by C_Stamp after a correct stamp; the sound and particle play only below 4 tickets,
    /// matching the branch in IEDiactivPasport.
    /// </summary>
    public void DiectivPrinting()
    {
        if (_countTicket < 4)
        {
            C_Audio.f_PlayOneShot(C_Audio.ef_paper_in_out);
            c_particle.NextPlayer();
        }
        StartCoroutine("IEDiactivPasport");
    }
    /// <summary>
    /// Slides both pieces in along their x curves over 1/_speed seconds, at fixed y and z.
    /// </summary>
    IEnumerator IEActivPasport()
    {
        float _step = 0;

        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;

            mh_pasport.localPosition = new Vector3(_pasportMove.Evaluate(_step), 0.55f, -4.8f);
            mh_printing.localPosition = new Vector3(_printingMove.Evaluate(_step), 0.1f, -5f);
            yield return null;
        }
    }
    /// <summary>
    /// Running the step from 1 down to 0 carries both pieces back out along the same curves,
    /// followed by a pause of 1/_speed seconds before the next player.
    /// </summary>
    IEnumerator IEDiactivPasport()
    {
        C_Audio.f_PlayOneShot(27);

        float _step = 1;

        while (_step > 0)
        {
            _step -= _speed * Time.deltaTime;

            mh_pasport.localPosition = new Vector3(_pasportMove.Evaluate(_step), 0.55f, -4.8f);
            mh_printing.localPosition = new Vector3(_printingMove.Evaluate(_step), 0.1f, -5f);
            yield return null;
        }
        _step = 0f;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            yield return null;
        }

        c_player.NextPlayer();

        // Below 4 tickets, waits about 5 seconds (rate 0.2), re-shows the stored sum with the font
        // pulse, then reopens the cash desk; at 4 the level finishes through NextLevel(1).
        if (_countTicket < 4)
        {
            _step = 0;

            while (_step < 1f)
            {
                _step += 0.2f * Time.deltaTime;
                yield return null;
            }
            
            _step = 0;
            C_Audio.f_PlayOneShot(C_Audio.ef_money);
            
            mh_textKassa.text = _cassaSuma.ToString();

            while (_step < 1f)
            {
                _step += _speed * Time.deltaTime;
                mh_textKassa.fontSize = (int)_textSize.Evaluate(_step);
                yield return null;
            }
            
            c_arrows.ActivArrow(mh_kassaParent);
            mh_kassaCollider.enabled = true;

        }
        else
        {
            C_Audio.f_PlayOneShot(C_Audio.ef_lets_do_it_again);
            c_particle.DoneLevel();
            c_gameMananger.NextLevel(1);
        }
    }
    /// <summary>
    /// Lowers the map, then changes the camera size, each over 1/_speed seconds; mh_maskaCollider
    /// is released only after both.
    /// </summary>
    IEnumerator IEMap()
    {
        C_Audio.f_PlayOneShot(C_Audio.ef_plan);
        float _step = 0;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            mh_map.localPosition = new Vector3(0, _yMapPosStart.Evaluate(_step), -0.2f);
            yield return null;
        }
        _step = 0;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            mh_camera.orthographicSize = _cameraSize.Evaluate(_step);
            yield return null;
        }
        mh_maskaCollider.SetActive(false);
    }
    IEnumerator IEMapClose()
    {
        float _step = 0;

        // Keys 1 and 2 of both camera curves are rewritten in place with a third of the chosen
        // button's world position, so each curve needs at least three keys. For example, a button
        // at x 6 gives x 2 at times 0.35 and 0.45. With equal values and zero tangents, the camera
        // rests there between those times.
        Keyframe _xPos = new Keyframe(0.35f, mh_sitiButton[_idCountry].transform.position.x / 3);
        Keyframe _yPos = new Keyframe(0.35f, mh_sitiButton[_idCountry].transform.position.y / 3);
        _cameraPosX.MoveKey(1, _xPos);
        _cameraPosY.MoveKey(1, _yPos);

        Keyframe _xPos_0 = new Keyframe(0.45f, mh_sitiButton[_idCountry].transform.position.x / 3);
        Keyframe _yPos_0 = new Keyframe(0.45f, mh_sitiButton[_idCountry].transform.position.y / 3);
        _cameraPosX.MoveKey(2, _xPos_0);
        _cameraPosY.MoveKey(2, _yPos_0);


        // The fixed rate of 0.6 makes the zoom last about 1.7 seconds whatever _speed is; camera z
        // is forced to 0.
        while (_step < 1f)
        {
            _step += 0.6f * Time.deltaTime;
            mh_camera.orthographicSize = _cameraSizeClik.Evaluate(_step);

            mh_camera.transform.position = new Vector3(_cameraPosX.Evaluate(_step), _cameraPosY.Evaluate(_step), 0);
            yield return null;
        }
        // Running _yMapPosStart backwards lifts the map out the way IEMap brought it in.
        _step = 1;
        while (_step > 0f)
        {
            _step -= _speed * Time.deltaTime;
            mh_map.localPosition = new Vector3(0, _yMapPosStart.Evaluate(_step), -0.2f);
            yield return null;
        }

       
        _step = 0;
        // The only place the sum is drawn, so it stays the same for every later player until
        // another country is selected.
        _cassaSuma = c_kassa.RandomBancnotes();

         mh_textKassa.text = _cassaSuma.ToString();
         C_Audio.f_PlayOneShot(C_Audio.ef_money);

        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            mh_textKassa.fontSize = (int)_textSize.Evaluate(_step);
            yield return null;
        }

        mh_kassaCollider.enabled = true;
        mh_maskaCollider.SetActive(false);

        c_arrows.ActivArrow(mh_kassaParent);
    }
    /// <summary>
    /// Waits 1/_speed seconds, calls c_player.StartKassa, then waits about 4 seconds (rate 0.25)
    /// before the map button becomes clickable.
    /// </summary>
    IEnumerator IEActivKassa()
    {
        float _step = 0;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            yield return null;
        }

        c_player.StartKassa();

        _step = 0;
        while (_step < 1f)
        {
            _step += 0.25f * Time.deltaTime;
            yield return null;
        }
        mh_mapCollider.enabled = true;
        c_arrows.ActivArrow(mh_mapButton);

    }
    /// <summary>
    /// Scales the button up and back along one curve, each half at rate 1.8 (about 0.56 s), and
    /// only then starts IEMap.
    /// </summary>
    IEnumerator IEAnimationMap()
    {
        float _step = 0;

        while (_step < 1f)
        {
            _step += 1.8f * Time.deltaTime;
            mh_mapButtonAnim.localScale = new Vector3(ac_mapButtonScale.Evaluate(_step), ac_mapButtonScale.Evaluate(_step), 1);
            yield return null;
        }
        _step = 1;
        while (_step > 0)
        {
            _step -= 1.8f * Time.deltaTime;
            mh_mapButtonAnim.localScale = new Vector3(ac_mapButtonScale.Evaluate(_step), ac_mapButtonScale.Evaluate(_step), 1);
            yield return null;
        }



        StartCoroutine("IEMap");
    }
    /// <summary>
    /// Uses separate x and y scale curves over one second before the cash desk is activated.
    /// </summary>
    IEnumerator IEAnimationKassa()
    {
        float _step = 0;

        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            mh_kassaButtonAnim.localScale = new Vector3(ac_kassaButtonScale.Evaluate(_step), ac_kassaButtonScale_0.Evaluate(_step), 1);
            yield return null;
        }
        c_kassa.ActivKassa();
    }
    /// <summary>
    /// Moves the printing button along its y curve in half a second, keeping x and z, then starts
    /// the passport slide and plays its sound 0.233 seconds in.
    /// </summary>
    IEnumerator IEAnimationPritting()
    {
        float _step = 0;

        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;

            mh_printingButtonAnim.localPosition = new Vector3(mh_printingButtonAnim.localPosition.x, ac_printingButtonPosY.Evaluate(_step), mh_printingButtonAnim.localPosition.z);
            yield return null;
        }
        StartCoroutine("IEActivPasport");
        yield return new WaitForSeconds(0.233f);
        C_Audio.f_PlayOneShot(C_Audio.ef_paper_in_out_appear);
    }
    /// <summary>
    /// Stops only these five named sequences; a button animation already running still starts its
    /// follow-up.
    /// </summary>
    public void DiectivGame()
    {
        StopCoroutine("IEActivKassa");
        StopCoroutine("IEMap");
        StopCoroutine("IEMapClose");
        StopCoroutine("IEDiactivPasport");
        StopCoroutine("IEActivPasport");
    }
}
