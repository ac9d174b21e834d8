/*
 * Gives each character its own random body, clothes and hair colours drawn from inspector lists.
 * The object's tag selects which child renderer holds which part. Objects tagged neither "Man" nor
 * "Women" are left unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorChangerChar : MonoBehaviour
{
    public List<Color> HairColor, ClothesColor, BodyColor;
    // Start is called before the first frame update
    void Start()
    {
        if (gameObject.tag == "Man")
        {

            

            
            #region Man

            // Each renderer gets a fresh copy of its material, so recolouring this character does
            // not repaint other characters sharing the original material.
            transform.GetChild(1).GetComponent<Renderer>().material = new Material(transform.GetChild(1).GetComponent<Renderer>().material);
            transform.GetChild(2).GetComponent<Renderer>().material = new Material(transform.GetChild(2).GetComponent<Renderer>().material);
            transform.GetChild(3).GetComponent<Renderer>().material = new Material(transform.GetChild(3).GetComponent<Renderer>().material);

            // The integer Range excludes Count, so the index falls within 0 to Count-1; an empty
            // list makes the indexing below throw.
            int colorIndex = Random.Range(0, BodyColor.Count);
            transform.GetChild(1).GetComponent<Renderer>().material.color = BodyColor[colorIndex];

            colorIndex = Random.Range(0, ClothesColor.Count);
            transform.GetChild(2).GetComponent<Renderer>().material.color = ClothesColor[colorIndex];

            colorIndex = Random.Range(0, HairColor.Count);
            transform.GetChild(3).GetComponent<Renderer>().material.color = HairColor[colorIndex];

            #endregion



        }
        // The women model lays out its children differently: clothes on children 1 and 4, hair on
        // 2, body on 3.
        if (gameObject.tag == "Women")
        {
                     

            #region Women
            transform.GetChild(1).GetComponent<Renderer>().material = new Material(transform.GetChild(1).GetComponent<Renderer>().material);
            transform.GetChild(2).GetComponent<Renderer>().material = new Material(transform.GetChild(2).GetComponent<Renderer>().material);
            transform.GetChild(3).GetComponent<Renderer>().material = new Material(transform.GetChild(3).GetComponent<Renderer>().material);

            int colorIndex = Random.Range(0, ClothesColor.Count);
            transform.GetChild(1).GetComponent<Renderer>().material.color = ClothesColor[colorIndex];
            // Reusing the same index gives both clothing pieces one matching colour.
            transform.GetChild(4).GetComponent<Renderer>().material.color = ClothesColor[colorIndex];

            colorIndex = Random.Range(0, HairColor.Count);
            transform.GetChild(2).GetComponent<Renderer>().material.color = HairColor[colorIndex];

            colorIndex = Random.Range(0, BodyColor.Count);
            transform.GetChild(3).GetComponent<Renderer>().material.color = BodyColor[colorIndex];

            #endregion
        }
    }

}
