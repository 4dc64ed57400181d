/*
 * Pooled visual effects share this base. Init parents, rescales and activates the object, then
 * calls the AfterInit hook. Recycle runs the BeforeRecycle hook, moves the object under the idle
 * parent, deactivates it and hands it to ObjectManagers, and DelayRecycle runs Recycle after a
 * wait.
 */
using System.Collections;
using UnityEngine;

public class Effect : MonoBehaviour
{
    /// <summary>
    /// Uses the runtime type, so each subclass reports its own class name.
    /// </summary>
    public string Type { get { return GetType().ToString(); } }

    public virtual void Init(PotItem mPotItem, Transform parentTrans, Vector3 pos)
    {
        transform.parent = parentTrans;
        transform.localScale = Vector3.one;
        transform.localPosition = pos;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        AfterInit();
    }

    protected virtual void AfterInit()
    {

    }

    protected virtual void BeforeRecycle()
    {

    }

    public void Recycle()
    {
        BeforeRecycle();

        //回收
        transform.parent = Managers.Self.idleObjParentTrans;
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        ObjectManagers.RecycleEffect(this);
    }

    protected IEnumerator DelayRecycle(float duration)
    {
        yield return new WaitForSeconds(duration);
        Recycle();
    }
}
