/*
 * Controls a drag tool that clears four spider webs. After a slide-in, the tool follows the mouse.
 * Each frame, a ray from mh_ray along the tool's forward axis that hits a collider tagged
 * Spiderweb shrinks that web and animates the air puff. Each cleared web calls Count. On release
 * the tool returns to its rest point. Once four are counted, it leaves, hands over to the next
 * instrument and disables itself. IEActivInstrument writes the return curves' end key and IEReturn
 * writes their start key.
 */
using UnityEngine;
using System.Collections;

public class C_PulecocInstrument : MonoBehaviour
{
	[SerializeField]
	private C_AircraftCleaning c_aircraftCleaning;
	[SerializeField]
	private C_Arrows c_arrow;
	[SerializeField]
	private C_Particle c_particle;
	[SerializeField]
	private C_Spiderweb[] c_spiderweb;
	[SerializeField]
	private GameObject[] mh_spiderweb;
	[SerializeField]
	private GameObject mh_air;
	[SerializeField]
	private Transform mh_ray;
	[SerializeField]
	private SpriteRenderer mh_airSpriteRenderer;
	[SerializeField]
	private Sprite[] ms_airSprite;
	[SerializeField]
	private AnimationCurve ac_xPosStart;
	[SerializeField]
	private AnimationCurve ac_scaleStart;
	[SerializeField]
	private AnimationCurve ac_scaleDone;
	[SerializeField]
	private AnimationCurve ac_returnX;
	[SerializeField]
	private AnimationCurve ac_returnY;

    private float _step;
	private int _count;
	/// <summary>
	/// Frame index into ms_airSprite, advanced once every m_periodUpdateSprite seconds while the
	/// ray hits a web.
	/// </summary>
	private int m_indexSprite;
	private float m_periodUpdateSprite = 0.144f;
	private float m_periodUpdateSpriteCur = 0;

	private RaycastHit m_hit;
	public void StartGame()
	{
        // Sets the progress maximum to 4, one per web.
        C_AircraftCleaning.mc_this.mc_progress.f_SetMaxValue(4, false);
        m_indexSprite = 0;
        m_periodUpdateSpriteCur = 0;
        C_Audio.f_SetPeriod(59, 13);
		transform.localPosition = new Vector3(0.24f, 0.45f, -3.1f);
		transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		c_spiderweb[0].StartGame();
		c_spiderweb[1].StartGame();
		c_spiderweb[2].StartGame();
		c_spiderweb[3].StartGame();

        mh_air.SetActive(false);

		_count = 0;
		GetComponent<BoxCollider>().enabled = true;
		StartCoroutine("IEActivInstrument");
	}
    /// <summary>
    /// Called by each web as it vanishes. It hides the puff, since the ray no longer hits that web.
    /// </summary>
    public void Count()
    {
       
        _count++;
        mh_air.SetActive(false);
	}

    void OnMouseDown()
	{
		// Stops a slide-in or return that may be running, so the drag starts from where the tool
		// is.
		StopAllCoroutines();
		c_arrow.DiectivArrow();
		C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        C_Audio.f_SetPeriod(59, 13);
        m_periodUpdateSpriteCur = 0;
        m_indexSprite = 0;
        mh_airSpriteRenderer.sprite = ms_airSprite[m_indexSprite];

        // Shows the puff at once if the tool is grabbed while already aimed at a web within 10
        // units.
        if (Physics.Raycast(new Ray(mh_ray.position, transform.forward), out m_hit, 10f))
		{
			if (m_hit.collider.CompareTag("Spiderweb"))
			{
				mh_air.SetActive(true);
			}
		}
	}

	void OnMouseDrag()
	{
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The converted point's z is replaced by 7, so x and y follow the mouse while depth stays
		// fixed.
		mousePos.z = 7f;
		transform.position = mousePos;

		Ray ray = new Ray(mh_ray.position, transform.forward);
		if (Physics.Raycast(ray, out m_hit, 10f))
		{
			if (m_hit.collider.CompareTag("Spiderweb"))
			{
                C_Audio.f_PlayPeriod();
                mh_air.SetActive(true);
                m_periodUpdateSpriteCur += Time.deltaTime;
                // At 60 fps the sprite advances every 9 frames (0.15 s > 0.144 s), and the next
                // line wraps it to 0 after the last sprite.
                if (m_periodUpdateSpriteCur > m_periodUpdateSprite)
                {
                    m_periodUpdateSpriteCur = 0;
                    m_indexSprite++;
                    m_indexSprite = m_indexSprite == ms_airSprite.Length ? 0 : m_indexSprite;
                }
                mh_airSpriteRenderer.sprite = ms_airSprite[m_indexSprite];
				// The hit web shrinks by 0.64 per second of spray, so a web at scale 1 clears in
				// about 1.56 s.
				m_hit.collider.GetComponent<C_Spiderweb>().Clear(Time.deltaTime * 0.64f);
			}
		}
		else
		{
            // Reached only when the ray hits nothing; a hit on another collider leaves the puff
            // and sound as they were.
            mh_air.SetActive(false);
            C_Audio.f_StopPeriod();
            C_Audio.f_SetPeriod(59, 13);
        }
	}

	void OnMouseUp()
	{
        C_Audio.f_StopPeriod();
        C_Audio.f_SetPeriod(59, 13);
        mh_air.SetActive(false);
		StartCoroutine("IEReturn");
	}

	IEnumerator IEActivInstrument()
	{
		_step = 0;
		while (_step < 1f)
		{
			_step += 1f * Time.deltaTime;
			transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.45f, -3.1f);
			transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1f);
			yield return null;
		}
		// The rest position reached by the slide-in becomes the return curves' end key.
		Keyframe _xPos = new Keyframe(1f, transform.localPosition.x);
		Keyframe _yPos = new Keyframe(1f, transform.localPosition.y);
		ac_returnX.MoveKey(1, _xPos);
		ac_returnY.MoveKey(1, _yPos);
		c_arrow.ActivArrow(mh_spiderweb);
	}

	IEnumerator IEReturn()
	{
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        // The start keys take the release point, so the return begins where the tool was let go.
        // At 2 per second it takes 0.5 s, with local z set to 0.
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
		Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
		ac_returnX.MoveKey(0, _xPos);
		ac_returnY.MoveKey(0, _yPos);
		_step = 0;
		while (_step < 1f)
		{
			_step += 2f * Time.deltaTime;
			transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
			yield return null;
		}
		// Checked only after a return, so the tool leaves on the first release after the fourth
		// web.
		if (_count == 4)
		{
			// The finished tool can no longer be grabbed, which would stop it leaving.
			GetComponent<BoxCollider>().enabled = false;
			c_particle.NextPlayer();
			c_aircraftCleaning.NextInstrument();
			_step = 1f;
			while (_step > 0)
			{
				_step -= 0.8f * Time.deltaTime;
				transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.45f, -3.1f);
				transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1f);
				yield return null;
			}
			gameObject.SetActive(false);
		}
	}
}
