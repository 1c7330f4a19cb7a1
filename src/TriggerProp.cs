/*
 * Collectible pickup. On player contact it plays a coin sound and adds one to the yellow, green or
 * blue count chosen by type. It then updates the remaining count on screen, returns itself to the
 * pool and asks GameMgr to check the win condition.
 */
using UnityEngine;

public class TriggerProp : MonoBehaviour
{
    public int type;

	void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            SoundManager.Instance.PlayAudio("coins");
            switch (type)
            {
                case 0:
                    GameMgr.Instance.yellow++;
                    // The display shows target minus collected. For example, a target of 5 with 3
                    // collected shows 2.
                    PanelBase<GameInfoViewPresenter>.Instance.UpdateYellow(GameMgr.Instance.targetYellow - GameMgr.Instance.yellow);
                    break;
                case 1:
                    GameMgr.Instance.green++;
                    PanelBase<GameInfoViewPresenter>.Instance.UpdateGreen(GameMgr.Instance.targetGreen - GameMgr.Instance.green);
                    break;
                case 2:
                    GameMgr.Instance.blue++;
                    PanelBase<GameInfoViewPresenter>.Instance.UpdateBlue(GameMgr.Instance.targetBlue - GameMgr.Instance.blue);
                    break;
                default:
                    break;
            }
            // Any other type value skips the counters but is still pooled and still triggers
            // CheckPass.
            PoolManager.Instance.HideObject(this.gameObject);
            GameMgr.Instance.CheckPass();
        }
	}
}
