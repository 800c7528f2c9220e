/*
 * Decides whether the device counts as a smartphone from its physical screen diagonal, and picks a
 * root resolution to match. Each query recomputes the answer from the current screen.
 */
using UnityEngine;

public class SmartphoneDetector : MonoBehaviour {
	public float threshold = 6.0f;
    bool isSmartphone;
    Vector2[] sizes;
    
    public static SmartphoneDetector get{
    	get{
			return Singleton<SmartphoneDetector>.Instance;
		}
	}
    
    void Start () {
        sizes = new Vector2[2];
        sizes[0] = new Vector2(2048, 1536);
        sizes[1] = new Vector2(2048, 1200);
    }
    
    public void ResolvePhone(){
    	// Lets a caller query before Unity has run Start, so that sizes is never null at the
    	// lookup.
    	if(sizes == null){
    		Start();
		}
        float surface = (Screen.height * Screen.height);
        float surface2 = (Screen.width * Screen.width);
        // Gives the diagonal in pixels, and dividing by dpi turns it into inches. For example,
        // 1920x1080 at 400 dpi gives about 2203 / 400 = 5.5, which is at most 6, so the device is
        // a smartphone. A dpi of 0 gives infinity, which counts as not a smartphone.
        float surface3 = Mathf.Sqrt(surface + surface2);
        float screenSize = surface3 / Screen.dpi;
        isSmartphone = (screenSize <= threshold);
	}
    
    public bool IsSmartphone
    {
        get
        {
			ResolvePhone();
            return isSmartphone;
        }
    }

    public Vector2 RootDimensions()
    {
        ResolvePhone();
        int index = isSmartphone ? 1 : 0;

        return sizes[index];
    }
}
