/*
 * Loads a plant model by id through ModelLoader and puts it and its camera under a chosen parent.
 * When a UI camera is set, the model camera is fitted to a viewport between two corner anchors. A
 * new id clears the old model first, and the current id is ignored. Update starts one pass of five
 * battle animations whenever doNotPlay is false. The pass clears the flag at its end, so the next
 * frame starts another pass. Dragging turns the model about y.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagePlantModelTest : MonoBehaviour
{
	/// <summary>
	/// Id that loads the built-in default model, which stays still with no animation.
	/// </summary>
	public static int DEFAULT_MODEL = -1;
	public Transform m_parent;
	public Camera aUICamera;
	public Transform Top_Left;
	public Transform  Bottom_Right;
	public float cameraDepth = 50.0f;
	public float cameraFieldOfView = 60.0f;
    public bool playIdleOnly;

	private Camera modelCamera;
	private ModelAnimationManager m_modelAnimationManager;
	private int currentPlantId;
	private GameObject currentPlantModel;
	/// <summary>
	/// Starts false, so Update tries a pass on the first frame. With no manager yet, that pass does
	/// nothing and leaves the flag true.
	/// </summary>
	private bool doNotPlay;
	
	void Update()
	{
		if(!doNotPlay)
		{
			doNotPlay = true;
			StartCoroutine(playAllAnimation());

		}
	}

	public void initPlantModel(int plantId)
	{

		initPlantModel(plantId,null);
	}


	public void initPlantModel(int plantId,Transform parent)
	{
		// currentPlantId starts at 0 and clearPlantModel resets it to 0, so id 0 is skipped until
		// another id has loaded.
		if(currentPlantId == plantId)
		{
			return;
		}
		
		
		m_parent = (parent == null) ? transform : parent;
		
		// Stops any earlier load or animation pass before the model it would touch is destroyed.
		StopAllCoroutines();
		clearPlantModel();
		
		currentPlantId = plantId;		
		this.StartCoroutine( loadPlantModel(plantId) );
	}
	
	IEnumerator loadPlantModel(int plantId)
	{
		ModelLoader loader = new ModelLoader(plantId);
		// Other ids load over several frames; the default model loads at once.
		if(plantId != DEFAULT_MODEL)
		{
			yield return StartCoroutine(loader.createGameObject());
		}
		else
		{
			loader.loadDefaultModel();
		}
        
		 currentPlantModel = loader.getGameObject();
		loader = null;
		if(currentPlantModel == null)
		{
			Debug.LogError("initPlantModel->failed");
			yield break;
		}
		
		// An exception during setup is logged and ends the load, leaving the setup where it
		// stopped.
		try
		{
			currentPlantModel.transform.parent = m_parent;			
			// The model is offset 10000 units along x from the parent's origin.
			currentPlantModel.transform.localPosition = Vector3.zero + new Vector3(10000,0,0);
			
			
			m_modelAnimationManager = currentPlantModel.GetComponent<ModelAnimationManager>();
			if(m_modelAnimationManager == null)
			{
				m_modelAnimationManager = currentPlantModel.AddComponent<ModelAnimationManager>();			
			}
			
			PlantAnimation modelScript = currentPlantModel.GetComponent<PlantAnimation>();
			// The camera is moved under the parent, so clearPlantModel destroys it separately from
			// the model.
			modelCamera = modelScript.CameraAnchorPoint;
            
			modelCamera.transform.parent = m_parent;
			// Clearing only depth lets the model draw over what lower-depth cameras already
			// rendered.
			modelCamera.clearFlags = CameraClearFlags.Depth;
			modelCamera.depth = cameraDepth;
			modelCamera.fieldOfView = cameraFieldOfView;
			if(aUICamera!=null)
			{
				// UIViewport then sizes this camera's rect to the screen area between the two
				// anchors as seen by the UI camera.
				modelCamera.gameObject.AddComponent("UIViewport");							
				UIViewport viewportScript = modelCamera.gameObject.GetComponent<UIViewport>();
				viewportScript.sourceCamera = aUICamera;
				viewportScript.topLeft = Top_Left;
				viewportScript.bottomRight = Bottom_Right;
			}
						
			if(plantId != DEFAULT_MODEL)
			{
				startAnimation();
			}
			else
			{
				// Keeping the flag true stops Update from starting passes on the default model.
				doNotPlay = true;
				stopAnimation();
			}
			modelCamera.gameObject.SetActive(true);
		}
		catch(Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	
	/// <summary>
	/// With no model it only resets the fields. Setting doNotPlay first keeps Update from starting
	/// a pass during teardown.
	/// </summary>
	public void clearPlantModel()
	{
		doNotPlay = true;
		if(currentPlantModel != null)
		{
			StopAllCoroutines();			
			stopAnimation();
			if(modelCamera != null)
			{
				GameObject.Destroy(modelCamera.gameObject);
			}
			GameObject.Destroy(currentPlantModel);
		}
		
		modelCamera = null;
		currentPlantModel = null;
		currentPlantId = 0;
	}
	
	public void setModelCameraEnable(bool isEnable)
	{
		if(modelCamera == null)
		{
			return;
		}
		
		setModelCamera(isEnable, -1);
	}
	
	public void setModelCamera(bool isEnable, float depth)
	{
		if(modelCamera == null)
		{
			return;
		}
		
		modelCamera.enabled = isEnable;
		
		// -1 means keep the depth, so a real depth of -1 cannot be set here.
		if(depth != -1)
		{
			cameraDepth = depth;
			modelCamera.depth = cameraDepth;
		}
	}

	void OnDrag(Vector2 delta)
	{
		if(currentPlantModel == null)
		{
			return;
		}
		
		// Turns the model about y by the negated drag x, one degree per unit.
		currentPlantModel.transform.Rotate(new Vector3(0, -delta.x, 0));
	}
	
	private void startAnimation()
	{
        // Idle-only plays Idel once and leaves doNotPlay true from clearPlantModel, so no full
        // pass runs.
        if (playIdleOnly)
        {
            m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Idel);
        }
        else
        {
            playModelAnimation();
        }
	}
	
	void playModelAnimation()
	{
		// Lets the next Update start a pass.
		doNotPlay=false;
	}
	
	IEnumerator playAllAnimation()
	{
		if (m_modelAnimationManager != null)
        {
            float time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Idel);
            // Each animation gets its returned length plus one second. With no manager, the pass
            // ends without clearing the flag, so no further passes start.
            yield return new WaitForSeconds(time + 1.0f);

            time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Attack);
            yield return new WaitForSeconds(time + 1.0f);

            time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Skill);
            yield return new WaitForSeconds(time + 1.0f);

            time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Defense);         
            yield return new WaitForSeconds(time + 1.0f);

            time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Dead);
            yield return new WaitForSeconds(time + 1.0f);
			doNotPlay=false;
        }
	}
	
	private void stopAnimation()
	{
		m_modelAnimationManager.stopAnimation();
	}
	
	
	
}
