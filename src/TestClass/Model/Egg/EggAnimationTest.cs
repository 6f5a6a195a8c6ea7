/*
 * Plays an egg's idle, wait and bomb animations in a loop, waiting after each for the length that
 * playAnimation returns. It uses an existing EggAnimationManager on the same object, or adds one.
 */
using UnityEngine;
using System.Collections;

public class EggAnimationTest : MonoBehaviour
{
    EggAnimationManager m_eggAnimationManager;

    void Start()
    {
        m_eggAnimationManager = gameObject.GetComponent<EggAnimationManager>();
        if (m_eggAnimationManager == null)
        {
            m_eggAnimationManager = gameObject.AddComponent<EggAnimationManager>();
        }

        StartCoroutine(PlayAllAnimation());
    }

    IEnumerator PlayAllAnimation()
    {
        // Never ends on its own; it runs until Unity stops the coroutine with this component or
        // object.
        while (true)
        {
            float time = m_eggAnimationManager.playAnimation(EggAnimationConfig.EggAnimationType.IDLE);
            yield return new WaitForSeconds(time);

            time = m_eggAnimationManager.playAnimation(EggAnimationConfig.EggAnimationType.WAIT);
            yield return new WaitForSeconds(time);

            time = m_eggAnimationManager.playAnimation(EggAnimationConfig.EggAnimationType.BOMB);
            yield return new WaitForSeconds(time);
        }
    }
}
