/*
 * Computes a flat box around this object, from its own Renderer or, if it has none, from its child
 * Renderers. Each renderer is treated as reaching half its bounds size to either side of its
 * transform position. The extremes are merged, and the result is a Bounds centred on this
 * transform with zero depth. The last result is also kept in prevBounds.
 */
using UnityEngine;

public class ObjectWithBoundary : MonoBehaviour {

    Renderer rend;
    Bounds prevBounds;
	void Awake () 
    {
        rend = GetComponent<Renderer>();
	}
    public Bounds GetBounds()
    {
        Renderer[] multyRends = GetComponentsInChildren<Renderer>();

        float maxX = 0, minX = 0, maxY = 0, minY = 0;

        // Seeds the extremes from one renderer, so the merge below starts from real values instead
        // of zero.
        if (rend != null)
        {
            minX = transform.position.x - rend.bounds.size.x / 2;
            maxX = transform.position.x + rend.bounds.size.x / 2;
            maxY = transform.position.y + rend.bounds.size.y / 2;
            minY = transform.position.y - rend.bounds.size.y / 2;
        }
        else if (multyRends.Length > 0)
        {
            minX = multyRends[0].gameObject.transform.position.x - multyRends[0].bounds.size.x / 2;
            maxX = multyRends[0].gameObject.transform.position.x + multyRends[0].bounds.size.x / 2;
            maxY = multyRends[0].gameObject.transform.position.y + multyRends[0].bounds.size.y / 2;
            minY = multyRends[0].gameObject.transform.position.y - multyRends[0].bounds.size.y / 2;
        }
        else
        {
            // With no renderers at all, the result is an empty box at the origin.
            return new Bounds(Vector3.zero, Vector3.zero);
        }

       
        
        // GetComponentsInChildren also returns this object's own Renderer, so it is merged as
        // well.
        foreach (var r  in multyRends)
        {
            float tminX = r.gameObject.transform.position.x - r.bounds.size.x / 2;
            float tmaxX = r.gameObject.transform.position.x + r.bounds.size.x / 2;
            float tmaxY = r.gameObject.transform.position.y + r.bounds.size.y / 2;
            float tminY = r.gameObject.transform.position.y - r.bounds.size.y / 2;

            if (tminX < minX)
            {
                minX = tminX;
            }
            if (tmaxX > maxX)
            {
                maxX = tmaxX;
            }
            if (tmaxY > maxY)
            {
                maxY = tmaxY;
            }
            if (tminY < minY)
            {
                minY = tminY;
            }
        }

        Vector3 size = new Vector3(maxX - minX, maxY - minY, 0);
        // The size spans the merged extremes, but the centre is this transform's position, not
        // their midpoint.
        Bounds bounds = new Bounds(transform.position, size);

        prevBounds = bounds;

        return bounds;
    }
  
}
