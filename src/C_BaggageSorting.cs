/*
 * Places a bag on a conveyor slot with a random look and a color tag, then flies it into a sorting
 * target. ActivBagage must run first, because it stores the conveyor that MoveBagage later tells
 * to drop this bag. MoveBagage reparents the bag and starts IEMove, which eases it toward a
 * jittered spot and plays a sound when it arrives.
 */
using UnityEngine;
using System.Collections;

public class C_BaggageSorting : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mh_bagageSpriteRenderer;
    [SerializeField]
    private SpriteRenderer mh_bagageFonSpriteRenderer;

    [SerializeField]
    private Sprite[] ms_bagageSprite;
    [SerializeField]
    private Sprite[] ms_bagageFonSprite;

    [SerializeField]
    private AnimationCurve ac_sizeScaler;

    [SerializeField]
    private Color[] _color;

    private C_Conveyor c_conveyor;

    private Vector3 _pos;
    private int _tag;

    public void ActivBagage( C_Conveyor conveyor,  GameObject parent )
    {
        transform.parent = parent.transform;
        transform.localPosition = new Vector3(0f, 0f, 0f);
        c_conveyor = conveyor;
        // One index picks both sprites, so ms_bagageSprite needs at least as many entries as
        // ms_bagageFonSprite.
        int _idSprite = UnityEngine.Random.Range(0, ms_bagageFonSprite.Length);
        mh_bagageFonSpriteRenderer.sprite = ms_bagageFonSprite[ _idSprite ];
        mh_bagageSpriteRenderer.sprite = ms_bagageSprite[ _idSprite ];

        int _color = UnityEngine.Random.Range(0, this._color.Length );
        mh_bagageFonSpriteRenderer.color = this._color[_color];
        // The color index maps to a tag: 0 is Red, 1 is Green and 2 is Yellow. Any further color
        // leaves the tag as it was.
        switch(_color)
        {
            case 0:
                gameObject.tag = "Red";
                break;
            case 1:
                gameObject.tag = "Green";
                break;
            case 2:
                gameObject.tag = "Yellow";
                break;
        }
    }

    public void MoveBagage( GameObject parent, float pos )
    {
        transform.parent = parent.transform;

        transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, pos );
        // The target spot is a random offset inside the new parent, with x in -0.08..0.08 and y in
        // 0.03..0.08, at the given depth.
        _pos = new Vector3(UnityEngine.Random.Range(-0.08f, 0.08f), UnityEngine.Random.Range(0.03f, 0.08f), pos);
        c_conveyor.RemoveBagage( this );
        StartCoroutine("IEMove");
    }

    IEnumerator IEMove()
    {
        float _step = 0f;
        // The collider is turned off and nothing here turns it back on. Step rises 1 per second,
        // so the loop and the scale curve last about one second.
        GetComponent<BoxCollider>().enabled = false;
        while ( _step < 1f)
        {
            _step += 1f * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, _pos, 4 * Time.deltaTime);
            transform.localScale = new Vector3(ac_sizeScaler.Evaluate(_step), ac_sizeScaler.Evaluate(_step), 1f);
            yield return null;
        }
        C_Audio.f_PlayOneShot((int)E_Audios.OpenDoor);
    }

    public void Diectiv()
    {
        Destroy(gameObject);
    }

    public void DoneWork()
    {
        gameObject.SetActive(false);
    }
}
