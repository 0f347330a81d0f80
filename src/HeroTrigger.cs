using UnityEngine;

/// <summary>
/// Child trigger of the hero that forwards contacts to the HeroCtrl on its parent.
/// </summary>
public class HeroTrigger : MonoBehaviour
{
    public HeroTriggerType triggerType = HeroTriggerType.footTop;
    HeroCtrl hero;
    void Start()
    {
        hero = transform.parent.GetComponent<HeroCtrl>();
    }

    void OnTriggerStay(Collider other)
    {
        if (triggerType == HeroTriggerType.footTop)
        {
            if (other.gameObject.CompareTag("floor"))
            {
                // Reports floor contact only while the player is loud enough to move.
                if (hero.volume > hero.GetMoveMinStep())
                {
                    hero.TouchFloor();
                }
            }
        }
        else if (triggerType == HeroTriggerType.foot)
        {
        }
    }
    void OnTriggerEnter(Collider other)
    {
    }
}
