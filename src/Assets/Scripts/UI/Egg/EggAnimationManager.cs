/*
 * Plays the egg's idle, wait and bomb states using the legacy Animation component's "idle", "wait"
 * and "bomb" clips and the matching effect arrays from the EggAnimation on the same object. Each
 * play first switches off all effect groups, then turns on one, so only one state's effects show
 * at a time. Play methods return the clip length so callers can schedule what follows. Awake
 * caches EggAnimation, which playAnimation needs.
 */
using UnityEngine;
using System.Collections;

public class EggAnimationManager : MonoBehaviour {
	
	private EggAnimation m_EggAnimation;
	
	void Awake()
	{
		m_EggAnimation = GetComponent<EggAnimation>();
	} 
	
	public EggAnimation getEggAnimation()
	{
		return m_EggAnimation;
	}

    /// <summary>
    /// 延时播放
    /// </summary>
    private IEnumerator delayPlayAnimation(EggAnimationConfig.EggAnimationType playanimation, float delay)
    {
        yield return new WaitForSeconds(delay);
        // After the delay this runs the full playAnimation path, including the effect switching.
        playAnimation(playanimation);
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    public float playAnimation(EggAnimationConfig.EggAnimationType playanimation)
    {
        // ALL, or any value not handled below, changes nothing and returns 0.
        float time = 0;
        
        switch (playanimation)
        {
            case EggAnimationConfig.EggAnimationType.IDLE:
                // Idle stops any clip and sets Loop wrap before playing, so it repeats until
                // another state is played.
                this.stopAnimation();
                this.deactiveAllObjects(EggAnimationConfig.EggAnimationType.ALL);
                this.activeObjects(m_EggAnimation.Idle_Effect_Objects);
                time = animation["idle"].length;
                animation.wrapMode = WrapMode.Loop;
                animation.Play("idle");                
                break;
            case EggAnimationConfig.EggAnimationType.WAIT:
                this.deactiveAllObjects(EggAnimationConfig.EggAnimationType.ALL);
                this.activeObjects(m_EggAnimation.Wait_Effect_Objects);
                time = animation["wait"].length;
                animation.Play("wait");
                break;
            case EggAnimationConfig.EggAnimationType.BOMB:
                this.deactiveAllObjects(EggAnimationConfig.EggAnimationType.ALL);
                this.activeObjects(m_EggAnimation.Bomb_Effect_Objects);
                time = animation["bomb"].length;                
                animation.Play("bomb");                
                break;
        }

        return time;
    }

    public float playAnimationWithDelay(EggAnimationConfig.EggAnimationType playanimation, float delay)
    {
        // Returns the clip length at once, without the delay. With delay 1.0 and a 2.5s bomb clip,
        // it returns 2.5 and the clip ends about 3.5s after the call.
        this.StartCoroutine(delayPlayAnimation(playanimation, delay));
        return this.getAnimationTime(playanimation);
    }

    public float getAnimationTime(EggAnimationConfig.EggAnimationType playAnimation)
    {
        float time = 0;

        switch (playAnimation)
        {
            case EggAnimationConfig.EggAnimationType.IDLE:
                time = animation["idle"].length;                
                break;
            case EggAnimationConfig.EggAnimationType.WAIT:
                time = animation["wait"].length;                
                break;
            case EggAnimationConfig.EggAnimationType.BOMB:
                time = animation["bomb"].length;                
                break;
        }

        return time;
    }

    /// <summary>
    /// 停止特效
    /// </summary>
    public void stopAnimation()
    {
        this.deactiveAllObjects(EggAnimationConfig.EggAnimationType.ALL);
        animation.Stop();
    }

    /// <summary>
    /// 关闭所有对象特效
    /// </summary>
    public void deactiveAllObjects(EggAnimationConfig.EggAnimationType playanimation)
    {
        // Despite the name, only the given state's group is switched off unless the type is ALL.
        if (playanimation == EggAnimationConfig.EggAnimationType.ALL)
        {
            this.deactiveObjects(m_EggAnimation.Idle_Effect_Objects);
            this.deactiveObjects(m_EggAnimation.Wait_Effect_Objects);
            this.deactiveObjects(m_EggAnimation.Bomb_Effect_Objects);            
        }
        else if (playanimation == EggAnimationConfig.EggAnimationType.IDLE)
        {
            this.deactiveObjects(m_EggAnimation.Idle_Effect_Objects);
        }
        else if (playanimation == EggAnimationConfig.EggAnimationType.WAIT)
        {
            this.deactiveObjects(m_EggAnimation.Wait_Effect_Objects);
        }
        else if (playanimation == EggAnimationConfig.EggAnimationType.BOMB)
        {
            this.deactiveObjects(m_EggAnimation.Bomb_Effect_Objects);
        }
    }

    private void activeObjects(GameObject[] objList)
    {
        // A null or empty array is skipped without error.
        if (objList != null && objList.Length > 0)
        {
            foreach (GameObject effectObj in objList)
            {
                effectObj.SetActive(true);
            }
        }
    }

    private void deactiveObjects(GameObject[] objList)
    {
        if (objList != null && objList.Length > 0)
        {
            foreach (GameObject effectObj in objList)
            {
                effectObj.SetActive(false);
            }
        }
    }

}
