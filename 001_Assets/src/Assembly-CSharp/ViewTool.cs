/*
 * Caches every skinned mesh, mesh and sprite renderer under a target transform together with its
 * original sorting order, then sets sorting order and colour on all of them at once.
 * Initialization scans only once; SetDepth, SetDepthWithoutSource and SetColor call it first, so
 * callers need not. SetDepth adds an offset to each cached original order, SetDepthWithoutSource
 * gives every renderer the same order, and Optimization_Depth shifts every order down by the
 * smallest original. Colour goes through the SetColorValue property so HOTween can tween it,
 * either fading out with a completion callback or blinking until stopped.
 */
using UnityEngine;
using Holoville.HOTween;

public class ViewTool : MonoBehaviour
{
	public bool inited = false;
	/// <summary>
	/// Each source depth array is parallel to its renderer array: index i holds the order renderer
	/// i had at Initialization, or 0 if it was skipped there.
	/// </summary>
	SkinnedMeshRenderer[] mSkinnedMeshRendererObject;
	int[] mSkinnedMeshRendererSourceDepth;
	MeshRenderer[] mMeshRendererObject;
	int[] mMeshRendererSourceDepth;
	SpriteRenderer[] mSpriteRendererObject;
	int[] mSpriteRendererSourceDepth;
	/// <summary>
	/// Root whose children are scanned; Initialization falls back to this object's transform.
	/// </summary>
	public Transform mTarget;

	/// <summary>
	/// Only raised through the GetMaxDepth setter, so it holds the largest offset SetDepth has
	/// applied.
	/// </summary>
	public int maxSettedCommonDepth = 0;
	/// <summary>
	/// SetDepth and SetDepthWithoutSource both return early when asked for this value again.
	/// </summary>
	public int lastSettedCommonDepth;
	public int lastSettedSkinnedMeshDepth;
	public int lastSettedMeshDepth;
	public int lastSettedSpriteDepth;

	public int maxSettedCommonColor = 0;
	public Color32 lastSettedCommonColor;
	public Color32 lastSettedSkinnedMeshColor;
	public Color32 lastSettedMeshColor;
	public Color32 lastSettedSpriteColor;

	/// <summary>
	/// Blink tween id and state; the flag makes repeated Start or Stop calls do nothing.
	/// </summary>
	public string setColorBlinkID;
	public float setColorBlinkSpeedTime;
	public bool setColorBlinkStarted = false;
	
	/// <summary>
	/// maxOriginalDepth starts at 0, so it stays 0 when all original orders are negative;
	/// minOriginalDepth is reset to 100000 in Initialization so the first order replaces it.
	/// </summary>
	public int maxOriginalDepth = 0;
	public int minOriginalDepth = 0;

	/// <summary>
	/// Set once Optimization_Depth has run, so the shift is applied only once.
	/// </summary>
	public bool optimization = false;
	
	/// <summary>
	/// Grown by SetSize during Initialization; sizeee mirrors its size.
	/// </summary>
	public Bounds objectBounds = new Bounds();
	public Vector3 sizeee;

	public void Initialization(bool setDepth, int targetDepth)
	{
		// Runs once per component: later calls, whatever their arguments, return immediately, so
		// the first caller's setDepth and targetDepth decide any initial offset.
		if(inited == false)
		{
			//take target
			if(mTarget == null)
				mTarget = transform;

			minOriginalDepth = 100000;

			//take skinned mesh

			mSkinnedMeshRendererObject = mTarget.GetComponentsInChildren<SkinnedMeshRenderer>(true);
			
			// Includes inactive children, and the arrays are fixed here, so renderers added later
			// are never updated.
			mSkinnedMeshRendererSourceDepth = new int[mSkinnedMeshRendererObject.Length];
			
			for(int i = 0; i < mSkinnedMeshRendererObject.Length; i ++)
			{
				// Renderers without materials are skipped here but stay in the array with source
				// 0, so the depth setters still write targetDepth to them.
				if(mSkinnedMeshRendererObject[i].materials.Length > 0)
				{
					// With setDepth the order becomes original plus targetDepth, e.g. 2 and 10
					// give 12, while 2 is what gets cached.
					mSkinnedMeshRendererSourceDepth[i] = mSkinnedMeshRendererObject[i].sortingOrder;
					
					if(mSkinnedMeshRendererSourceDepth[i] > maxOriginalDepth)
						maxOriginalDepth = mSkinnedMeshRendererSourceDepth[i];
					
					//set depth
					if(setDepth)
						mSkinnedMeshRendererObject[i].sortingOrder = mSkinnedMeshRendererSourceDepth[i]  + targetDepth;

					if(mSkinnedMeshRendererSourceDepth[i] < minOriginalDepth)
						minOriginalDepth = mSkinnedMeshRendererSourceDepth[i];
					


					// Each counted renderer widens objectBounds by its world bounds.
					SetSize(mSkinnedMeshRendererObject[i].transform, mSkinnedMeshRendererObject[i].bounds);
					
				}
			}
			

			//take mesh
			
			mMeshRendererObject = mTarget.GetComponentsInChildren<MeshRenderer>(true);
			
			mMeshRendererSourceDepth = new int[mMeshRendererObject.Length];
			
			for(int i = 0; i < mMeshRendererObject.Length; i ++)
			{
				if(mMeshRendererObject[i].materials.Length > 0)
				{
					mMeshRendererSourceDepth[i] = mMeshRendererObject[i].sortingOrder;
					if(mMeshRendererSourceDepth[i] > maxOriginalDepth)
						maxOriginalDepth = mMeshRendererSourceDepth[i];
					
					//set depth
					if(setDepth)
						mMeshRendererObject[i].sortingOrder = mMeshRendererSourceDepth[i]  + targetDepth;

					if(mMeshRendererSourceDepth[i] < minOriginalDepth)
						minOriginalDepth = mMeshRendererSourceDepth[i];

					SetSize(mMeshRendererObject[i].transform, mMeshRendererObject[i].bounds);

				}
			}
			
			
			
			//take sprite
			
			mSpriteRendererObject = mTarget.GetComponentsInChildren<SpriteRenderer>(true);
			
			mSpriteRendererSourceDepth = new int[mSpriteRendererObject.Length];
			
			for(int i = 0; i < mSpriteRendererObject.Length; i ++)
			{
				// Sprite renderers are filtered on having a sprite rather than on materials.
				if(mSpriteRendererObject[i].sprite != null)
				{
					mSpriteRendererSourceDepth[i] = mSpriteRendererObject[i].sortingOrder;
					
					if(mSpriteRendererSourceDepth[i] > maxOriginalDepth)
						maxOriginalDepth = mSpriteRendererSourceDepth[i];
					
					//set depth
					if(setDepth)
						mSpriteRendererObject[i].sortingOrder = mSpriteRendererSourceDepth[i]  + targetDepth;

					if(mSpriteRendererSourceDepth[i] < minOriginalDepth)
						minOriginalDepth = mSpriteRendererSourceDepth[i];

					SetSize(mSpriteRendererObject[i].transform, mSpriteRendererObject[i].bounds);
				}
			}
			
			inited = true;
		}
	}
	
	//SetDepthValue
	public void SetDepth(int targetDepth)
	{
					// Adds targetDepth to each cached original, e.g. originals 0 and 3 with target
					// 20 give 20 and 23, for all three renderer kinds.
					Initialization(false, 0);
		
		if(targetDepth != lastSettedCommonDepth)
		{
			
			//set to skinnedmesh
			SetDepthToSkinnedMesh(targetDepth);
			
			//set to mesh
			SetDepthToMesh(targetDepth);
			
			//set to sprite
			SetDepthToSprite(targetDepth);
			
			
			
			lastSettedCommonDepth = targetDepth;
		}
	}
	
	
	/// <summary>
	/// The getter returns the last value applied by either SetDepth or SetDepthWithoutSource.
	/// </summary>
	public int SetDepthValue
	{
		get {return lastSettedCommonDepth;}
		set {SetDepth(value);}
	}
	
	
	
	//------------------------
	
	void SetDepthToSkinnedMesh(int targetDepth)
	{
		// The arrays are null before Initialization, making these helpers do nothing then.
		if(mSkinnedMeshRendererObject != null)
		{
			for(int i = 0; i < mSkinnedMeshRendererObject.Length; i ++)
			{
				int sourceDepth = mSkinnedMeshRendererSourceDepth[i];
				
				mSkinnedMeshRendererObject[i].sortingOrder = targetDepth + sourceDepth;

			}
			lastSettedSkinnedMeshDepth = targetDepth;

			// GetMaxDepth's setter keeps only larger values, so this records the highest offset,
			// not the current one.
			GetMaxDepth = targetDepth;
		}
	}
	
	void SetDepthToMesh(int targetDepth)
	{
		if(mMeshRendererObject != null)
		{
			for(int i = 0; i < mMeshRendererObject.Length; i ++)
			{
				int sourceDepth = mMeshRendererSourceDepth[i];
				
				mMeshRendererObject[i].sortingOrder = targetDepth + sourceDepth;

			}
			lastSettedMeshDepth = targetDepth;

			GetMaxDepth = targetDepth;
		}
	}
	
	
	void SetDepthToSprite(int targetDepth)
	{
		if(mSpriteRendererObject != null)
		{
			for(int i = 0; i < mSpriteRendererObject.Length; i ++)
			{
				int sourceDepth = mSpriteRendererSourceDepth[i];
				int targetSettedDepth = targetDepth + sourceDepth;
				mSpriteRendererObject[i].sortingOrder = targetSettedDepth;
			}
			lastSettedSpriteDepth = targetDepth;

			GetMaxDepth = targetDepth;
		}
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Gives every renderer the same order, e.g. 7 for all, ignoring but keeping the cached
	/// originals, so a later SetDepth with a different value restores their spacing; it does not
	/// touch GetMaxDepth.
	/// </summary>
	public void SetDepthWithoutSource(int targetDepth)
	{
		Initialization(false, 0);
		
		if(targetDepth != lastSettedCommonDepth)
		{
			
			//set to skinnedmesh
			SetDepthToSkinnedMeshWithoutSource(targetDepth);
			
			//set to mesh
			SetDepthToMeshWithoutSource(targetDepth);
			
			//set to sprite
			SetDepthToSpriteWithoutSource(targetDepth);
			
			
			lastSettedCommonDepth = targetDepth;
		}
	}
	
	public int SetDepthValueWithoutSource
	{
		get {return lastSettedCommonDepth;}
		set {SetDepthWithoutSource(value);}
	}
	

	
	//------------------------
	
	void SetDepthToSkinnedMeshWithoutSource(int targetDepth)
	{
		if(mSkinnedMeshRendererObject != null)
		{
			for(int i = 0; i < mSkinnedMeshRendererObject.Length; i ++)
			{
				mSkinnedMeshRendererObject[i].sortingOrder = targetDepth;
				
			}
			lastSettedSkinnedMeshDepth = targetDepth;
		}
	}
	
	void SetDepthToMeshWithoutSource(int targetDepth)
	{
		if(mMeshRendererObject != null)
		{
			for(int i = 0; i < mMeshRendererObject.Length; i ++)
			{
				mMeshRendererObject[i].sortingOrder = targetDepth;
				
			}
			lastSettedMeshDepth = targetDepth;
		}
	}
	
	
	void SetDepthToSpriteWithoutSource(int targetDepth)
	{
		if(mSpriteRendererObject != null)
		{
			for(int i = 0; i < mSpriteRendererObject.Length; i ++)
			{
				mSpriteRendererObject[i].sortingOrder = targetDepth;
			}
			lastSettedSpriteDepth = targetDepth;
		}
	}

	
	
	//------------------------
	
	void SetDepthToSkinnedMeshMinus(int targetDepth)
	{
		// Subtracts from each renderer's current order and stores the result as its new original,
		// so later SetDepth offsets start from the shifted values.
		if(mSkinnedMeshRendererObject != null)
		{
			for(int i = 0; i < mSkinnedMeshRendererObject.Length; i ++)
			{
				SkinnedMeshRenderer m_sr = mSkinnedMeshRendererObject[i];

				m_sr.sortingOrder = m_sr.sortingOrder - targetDepth;
				
				mSkinnedMeshRendererSourceDepth[i] = mSkinnedMeshRendererObject[i].sortingOrder;

				
			}
			lastSettedSkinnedMeshDepth = targetDepth;
		}
	}
	
	void SetDepthToMeshMinus(int targetDepth)
	{
		if(mMeshRendererObject != null)
		{
			for(int i = 0; i < mMeshRendererObject.Length; i ++)
			{
				MeshRenderer m_sr = mMeshRendererObject[i];
				
				m_sr.sortingOrder = m_sr.sortingOrder - targetDepth;
				
				
				mMeshRendererSourceDepth[i] = mMeshRendererObject[i].sortingOrder;
				
				
			}
			lastSettedMeshDepth = targetDepth;
		}
	}
	
	
	void SetDepthToSpriteMinus(int targetDepth)
	{
		if(mSpriteRendererObject != null)
		{
			for(int i = 0; i < mSpriteRendererObject.Length; i ++)
			{
				SpriteRenderer m_sr = mSpriteRendererObject[i];
				
				m_sr.sortingOrder = m_sr.sortingOrder - targetDepth;
				
				mSpriteRendererSourceDepth[i] = mSpriteRendererObject[i].sortingOrder;

			}
			lastSettedSpriteDepth = targetDepth;
		}
	}
	
	
	
	
	
	//SetColorValue
	public void SetColor(Color32 targetColor)
	{
		// One colour goes to all three renderer kinds unless it equals the last colour set through
		// here.
		Initialization(false, 0);
		
		if(Color32Equals(targetColor, lastSettedCommonColor) == false)
		{
			
			//set to skinnedmesh
			SetColorToSkinnedMesh(targetColor);
			
			//set to mesh
			SetColorToMesh(targetColor);
			
			//set to sprite
			SetColorToSprite(targetColor);
			
			
			
			lastSettedCommonColor = targetColor;
		}
	}
	
	/// <summary>
	/// HOTween finds this property by its name string, so renaming it breaks SetColorDisappear and
	/// SetColor_Blink_Start.
	/// </summary>
	public Color32 SetColorValue
	{
		get {return lastSettedCommonColor;}
		set {SetColor(value);}
	}
	
	
	public bool Color32Equals(Color32 a, Color32 b)
	{
		return a.r.Equals(b.r) && a.g.Equals(b.g) && a.b.Equals(b.b) && a.a.Equals(b.a);
	}
	
	//----------------------
	void SetColorToSkinnedMesh(Color32 targetColor)
	{
		if(mSkinnedMeshRendererObject != null)
		{
			for(int i = 0; i < mSkinnedMeshRendererObject.Length; i ++)
			{
				// Only the first material is tinted; in Unity, reading materials gives the
				// renderer its own instanced copies, so the shared material asset is not changed.
				if(mSkinnedMeshRendererObject[i].materials.Length > 0)
					mSkinnedMeshRendererObject[i].materials[0].color = targetColor;

			}
			lastSettedSkinnedMeshColor = targetColor;
		}
	}
	
	void SetColorToMesh(Color32 targetColor)
	{
		if(mMeshRendererObject != null)
		{
			for(int i = 0; i < mMeshRendererObject.Length; i ++)
			{
				if(mMeshRendererObject[i].materials.Length > 0)
					mMeshRendererObject[i].materials[0].color = targetColor;

			}
			lastSettedMeshColor = targetColor;
		}
	}
	
	
	void SetColorToSprite(Color32 targetColor)
	{
		if(mSpriteRendererObject != null)
		{
			for(int i = 0; i < mSpriteRendererObject.Length; i ++)
			{
				// Sprites take the colour on the renderer itself rather than on a material.
				mSpriteRendererObject[i].color = targetColor;
			}
			lastSettedSpriteColor = targetColor;
		}
	}
	
	public int GetRenderersLength
	{
		// Counts every cached renderer, including those Initialization skipped; 0 before
		// Initialization.
		get{return GetSkinnedMeshLength + GetMeshLength + GetSpriteLength;}
	}
	
	public int GetSkinnedMeshLength
	{
		get{if(mSkinnedMeshRendererObject != null){return mSkinnedMeshRendererObject.Length;}else{return 0;}}
	}
	
	public int GetMeshLength
	{
		get{if(mMeshRendererObject != null){return mMeshRendererObject.Length;}else{return 0;}}
	}
	
	public int GetSpriteLength
	{
		get{if(mSpriteRendererObject != null){return mSpriteRendererObject.Length;}else{return 0;}}
	}
	
	public int GetMaxDepth
	{
		get {return maxSettedCommonDepth;}
		// Ignores values that are not larger, e.g. after 20 then 5 it still returns 20.
		set {if(value > maxSettedCommonDepth){maxSettedCommonDepth = value;}}
	}
	
	public void SetColorDisappear(float disappearSpeedTime, System.Action onCompleteReturnMethod)
	{
		// The random id ties the completion handler to this one tween.
		string stringID = GOM.RandomString();
		
		// Tweens SetColorValue linearly to fully transparent over disappearSpeedTime seconds, so
		// each step goes through SetColor; OnComplete passes the id and the callback as a
		// two-element parameter array.
		HOTween.To(this, disappearSpeedTime, new TweenParms()
		           .Prop("SetColorValue", new Color32(1,1,1,0))
		           .Ease(EaseType.Linear)
		           .Id(stringID)
		           .OnComplete(AnimationKillAndReturnMethod, stringID, onCompleteReturnMethod)
		           );
	}
	
	void AnimationKillAndReturnMethod(TweenEvent e)
	{
		//--------
		if(e.parms != null)
		{
			if(((object[])e.parms)[0] != null)
			{
				// Index 0 holds the tween id, so every tween with that id is killed before the
				// callback runs.
				foreach(Tweener ptw in HOTween.GetTweensById(((object[])e.parms)[0].ToString(), false))
				{
					ptw.Kill();
				}
			}
			
			//-- return animation
			if(((object[])e.parms).Length > 0 && ((object[])e.parms)[1] != null)
			{
				// Index 1 holds the onCompleteReturnMethod passed to SetColorDisappear.
				System.Action returnMethod = ((object[])e.parms)[1] as System.Action;
				returnMethod();
			}
		}
		//--------
	}
	
	public void Optimization_Depth()
	{
		// Subtracts minOriginalDepth from every current order, e.g. orders 5, 7 and 9 with minimum
		// 5 become 0, 2 and 4 and are cached as the new originals; minOriginalDepth itself is left
		// unchanged.
		if(optimization == false)
		{
			SetDepthToMeshMinus(minOriginalDepth);

			SetDepthToSkinnedMeshMinus(minOriginalDepth);
			
			SetDepthToSpriteMinus(minOriginalDepth);

			optimization = true;

		}
	}
	
	public void SetColor_Blink_Start()
	{
		
		
		// Starts from white, then loops a 0.4 second linear tween to grey (150,150,150,255) and
		// back without end (Yoyo with -1 loops).
		if(setColorBlinkStarted == false)
		{
			
			SetColor(Color.white);
			
			setColorBlinkSpeedTime = 0.4f;
			
			setColorBlinkID = GOM.RandomString();
			
			HOTween.To(this, setColorBlinkSpeedTime, new TweenParms()
			           .Prop("SetColorValue", new Color32(150,150,150,255))
			           .Ease(EaseType.Linear)
			           .Id(setColorBlinkID)
			           .Loops(-1, LoopType.Yoyo)
			           );

			setColorBlinkStarted = true;
		}
		
		
	}
	
	public void SetColor_Blink_Stop()
	{
		
		
		if(setColorBlinkStarted == true)
		{
			// Passes the stored blink id to GOM.HTIDKill, then restores white and clears the flag
			// so a new blink can start.
			GOM.HTIDKill(setColorBlinkID);
			
			SetColor(Color.white);
			setColorBlinkStarted = false;
		}
	}
	
	/// <summary>
	/// Unlike SetColor this does not call Initialization, so it does nothing before the arrays
	/// exist, and it leaves lastSettedCommonColor unchanged.
	/// </summary>
	public void SetRecolor(Color32 targetColor)
	{
		//set to skinnedmesh
		SetRecolorToSkinnedMesh(targetColor);
		
		//set to mesh
		SetRecolorToMesh(targetColor);
		
		//set to sprite
		SetRecolorToSprite(targetColor);
	}
	
	//----------
	
	//set skinnedmesh recolor
	void SetRecolorToSkinnedMesh(Color32 targetColor)
	{
		if(mSkinnedMeshRendererObject != null)
		{
			for(int i = 0; i < mSkinnedMeshRendererObject.Length; i ++)
			{
				if(mSkinnedMeshRendererObject[i].materials.Length > 0)
				{
					
					// The renderer's material is copied and the copy assigned before its shader is
					// changed to the one named SpriteColor, so the original material keeps its
					// shader; each call makes a fresh copy.
					Material new_mt = new Material(mSkinnedMeshRendererObject[i].material);
					
					mSkinnedMeshRendererObject[i].material = new_mt;
					
					new_mt.shader = Shader.Find("SpriteColor");
					
					mSkinnedMeshRendererObject[i].material.SetColor("_Color", targetColor);
					
				}
			}
			lastSettedSkinnedMeshColor = targetColor;
		}
	}
	
	//set mesh recolor
	void SetRecolorToMesh(Color32 targetColor)
	{
		if(mMeshRendererObject != null)
		{
			for(int i = 0; i < mMeshRendererObject.Length; i ++)
			{
				if(mMeshRendererObject[i].materials.Length > 0)
				{
					
					Material new_mt = new Material(mMeshRendererObject[i].material);
					
					mMeshRendererObject[i].material = new_mt;
					
					new_mt.shader = Shader.Find("SpriteColor");
					
					mMeshRendererObject[i].material.SetColor("_Color", targetColor);
					
				}
			}
			lastSettedMeshColor = targetColor;
		}
	}
	
	
	void SetRecolorToSprite(Color32 targetColor)
	{
		if(mSpriteRendererObject != null)
		{
			for(int i = 0; i < mSpriteRendererObject.Length; i ++)
			{
				
				// Unlike the mesh loops, sprite renderers get a copy whether or not a sprite is
				// assigned.
				Material new_mt = new Material(mSpriteRendererObject[i].material);
				
				mSpriteRendererObject[i].material = new_mt;
				
				new_mt.shader = Shader.Find("SpriteColor");
				
				mSpriteRendererObject[i].material.SetColor("_Color", targetColor);
				
			}
			lastSettedSpriteColor = targetColor;
		}
	}
	
	void SetSize(Transform _transform, Bounds bounds)
	{

		// Center and size are grown independently, each per axis, so the result need not match any
		// single renderer's bounds.
		objectBounds.center = GetLargerSize(objectBounds.center, bounds.center);

		objectBounds.size = GetLargerSize(objectBounds.size, bounds.size);

		sizeee = objectBounds.size;
	}

	Vector3 GetLargerSize(Vector3 _source, Vector3 _target)
	{
		// Takes the larger x and y but always keeps the source z; e.g. source (1,2,0) and target
		// (3,1,5) give (3,2,0).
		Vector3 source = _source;

		if(_source.x < _target.x)
			source = new Vector3(_target.x, source.y, source.z);

		if(_source.y < _target.y)
			source = new Vector3(source.x, _target.y, source.z);

		return source;
	}

	public override string ToString ()
	{
		return string.Format ("[ViewTool: SetDepthValue={0}, SetDepthValueWithoutSource={1}, SetColorValue={2}, GetRenderersLength={3}, GetSkinnedMeshLength={4}, GetMeshLength={5}, GetSpriteLength={6}, GetMaxDepth={7}]", SetDepthValue, SetDepthValueWithoutSource, SetColorValue, GetRenderersLength, GetSkinnedMeshLength, GetMeshLength, GetSpriteLength, GetMaxDepth);
	}

}
