/*
 * Handles a click on this object by casting a 2D ray from the mouse and applying the selected
 * detail texture, or else the selected embellishment, to each sprite hit.
 */
using UnityEngine;

public class RayTest : MonoBehaviour
{


    void OnMouseDown()
    {
        // The detail texture wins when both are set, and a click with neither set does nothing.
        if (LoadSelectedDressToSilo.Instance.detailTex != null)
        {
            CastRay();

        }
        else if (LoadSelectedDressToSilo.Instance.EmbelSprite != null)
        {
            CastRayForEmbel();
        }

    }

    void CastRay()
    {
        // Returns every 2D collider under the cursor within distance 50, so overlapping sprites
        // each receive the detail.
        RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(Camera.main.ScreenPointToRay(Input.mousePosition), 50);
        int i;
        for (i = 0; i < hit.Length; i++)
        {
            string parentName = hit[i].transform.parent.name;
            // Hits whose parent is the grid, or is named with Embel or Swatch, are skipped.
            if (!parentName.Equals("BoardGrid") && !parentName.Contains("Embel") && !parentName.Contains("Swatch"))
            {
                LoadSelectedDressToSilo.Instance.ApplyDetail(hit[i].transform.GetComponent<SpriteRenderer>());
            }
        }
    }

    void CastRayForEmbel()
    {
        Debug.Log("Casting ray for embel");
        RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(Camera.main.ScreenPointToRay(Input.mousePosition), 50);
        int i;
        for (i = 0; i < hit.Length; i++)
        {
            string parentName = hit[i].transform.parent.name;
            if (!parentName.Equals("BoardGrid") && !parentName.Contains("Embel") && !parentName.Contains("Swatch"))
            {
                LoadSelectedDressToSilo.Instance.ApplyEmbel(hit[i].transform);
            }
        }
    }
}
