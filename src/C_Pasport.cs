/*
 * Fills a passport for one traveller: a random cover tint, a portrait and name picked by two
 * indices, the destination's name, and a faint mark of its stamp. It also deals sprites to three
 * C_Stamp objects, exactly one carrying the destination id, so the player must choose that one.
 * ActivStamp shows the mark at full strength after a correct stamp, and DiectivStamp sets the
 * first three stamps' _activ flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_Pasport : MonoBehaviour
{
    [SerializeField] C_Stamp[] c_stamp;

    [SerializeField] SpriteRenderer mh_pasportSpriteRenderer;
    [SerializeField] SpriteRenderer mh_plyerSpriteRenderer;
    [SerializeField] Sprite[] ms_playerSprite_0;
    [SerializeField] Sprite[] ms_playerSprite_1;
    [SerializeField] Sprite[] ms_playerSprite_2;
    [SerializeField] SpriteRenderer mh_stampSpriteRenderer;
    [SerializeField] Sprite[] ms_stampSprite;
    [SerializeField] Sprite[] ms_printingSprite;
    [SerializeField] TextMesh mh_textName;
    [SerializeField] TextMesh mh_textCountry;

    Color _color;

    /// <summary>
    /// Must not be empty; one entry is picked at random for each passport.
    /// </summary>
    public Color[] pasportColor;

    /// <summary>
    /// Working copies refilled on every StartGame, so items drawn for one passport are removed
    /// without touching the serialized arrays.
    /// </summary>
    List<C_Stamp> cl_usingStamp = new List<C_Stamp>();
    List<Sprite> ml_usingSprite = new List<Sprite>();

    /// <summary>
    /// idPlayer indexes the portrait as idPlayer - 1, so 0 or less fails at the array, and only 1
    /// to 4 set a name. idFamaly picks one of three sprite arrays; any other value leaves the
    /// previous portrait and name.
    /// </summary>
    public void StartGame(int idCountry, int idPlayer, int idFamaly)
    {
        mh_pasportSpriteRenderer.color = pasportColor[Random.Range(0, pasportColor.Length)];

        switch (idFamaly)
        {
            case 0:
                mh_plyerSpriteRenderer.sprite = ms_playerSprite_0[idPlayer - 1];

                switch (idPlayer)
                {
                    case 1:mh_textName.text = "mr.Hippo";
                        break;
                    case 2:
                        mh_textName.text = "ms.Hippo";
                        break;
                    case 3:
                        mh_textName.text = "Jon";
                        break;
                    case 4:
                        mh_textName.text = "Smanda";
                        break;


                }
                break;
            case 1:mh_plyerSpriteRenderer.sprite = ms_playerSprite_1[idPlayer - 1];

                switch (idPlayer)
                {
                    case 1:
                        mh_textName.text = "mr.Crocodile";
                        break;
                    case 2:
                        mh_textName.text = "ms.Crocodile";
                        break;
                    case 3:
                        mh_textName.text = "Tomme";
                        break;
                    case 4:
                        mh_textName.text = "Laura";
                        break;


                }
                break;
            case 2: mh_plyerSpriteRenderer.sprite = ms_playerSprite_2[idPlayer - 1];

                switch (idPlayer)
                {
                    case 1:
                        mh_textName.text = "mr.Elephant";
                        break;
                    case 2:
                        mh_textName.text = "ms.Elephant";
                        break;
                    case 3:
                        mh_textName.text = "Nik";
                        break;
                    case 4:
                        mh_textName.text = "Peppa";
                        break;


                }
                break;
        }

        mh_stampSpriteRenderer.sprite = ms_stampSprite[idCountry];

        // Alpha 0.2 keeps the destination's stamp as a faint guide until ActivStamp makes it
        // opaque.
        _color = new Color(1, 1, 1, 0.2f);
        mh_stampSpriteRenderer.color = _color;

        ml_usingSprite.Clear();
        for (int i = 0; i < ms_printingSprite.Length; i++) ml_usingSprite.Add(ms_printingSprite[i]);
        cl_usingStamp.Clear();
        for (int i = 0; i < c_stamp.Length; i++) cl_usingStamp.Add(c_stamp[i]);


        // Three draws, so c_stamp needs at least three entries. Draw 0 gives a random stamp the
        // destination id and the sprite at index idCountry, taken before any removal so the index
        // still matches the country. Draws 1 and 2 give random stamps id 100, which differs from
        // every country index named below, plus a random remaining sprite.
        for (int i = 0; i < 3; i++)
        {
            int _sidRand = Random.Range(0, cl_usingStamp.Count);

            if (i == 0)
            {
                cl_usingStamp[_sidRand].StartGame(idCountry, ml_usingSprite[idCountry]);
                ml_usingSprite.Remove(ml_usingSprite[idCountry]);
                cl_usingStamp.RemoveAt(_sidRand);
            }
            else if (i > 0)
            {

                int _iRand = Random.Range(0, ml_usingSprite.Count);
                cl_usingStamp[_sidRand].StartGame(100, ml_usingSprite[_iRand]);
                ml_usingSprite.RemoveAt(_iRand);
                cl_usingStamp.RemoveAt(_sidRand);
            }
        }

        // Ids outside 0 to 11 leave the previous country text.
        switch (idCountry)
        {
            case 0: mh_textCountry.text = "USA";
                break;
            case 1: mh_textCountry.text = "Brazil";
                break;
            case 2: mh_textCountry.text = "England";
                break;
            case 3: mh_textCountry.text = "France";
                break;
            case 4: mh_textCountry.text = "Russia";
                break;
            case 5: mh_textCountry.text = "Egypt";
                break;
            case 6: mh_textCountry.text = "OAE";
                break;
            case 7: mh_textCountry.text = "Tanzania";
                break;
            case 8: mh_textCountry.text = "China";
                break;
            case 9: mh_textCountry.text = "India";
                break;
            case 10: mh_textCountry.text = "Japan";
                break;
            case 11: mh_textCountry.text = "Australia";
                break;


        }
    }
    public void ActivStamp()
    {
        _color = new Color(1, 1, 1, 1);
        mh_stampSpriteRenderer.color = _color;
    }
  
    /// <summary>
    /// Called when a correct stamp begins its animation; since OnMouseDrag and OnMouseUp act only
    /// while _activ is false, this ends any drag in progress on these three stamps.
    /// </summary>
    public void DiectivStamp()
    {
        c_stamp[0]._activ = true;
        c_stamp[1]._activ = true;
        c_stamp[2]._activ = true;
    }
}
