/*
 * Pools Unity GameObjects by name so they can be reused instead of being instantiated and
 * destroyed again and again. GOPoolManager keeps one BaseGOPool per name, and each pool has its
 * own holder object under a shared "Pool" root. Callers create a pool, assign its prefab, take
 * objects with GetGo and hand them back with RemoveGo or RemoveAll. Each pool tracks two sets: an
 * idle queue of deactivated objects parked under the holder, and a list of objects currently
 * handed out. Objects move between the two through Get and Remove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseGOPool
{
    /// <summary>
    /// 没有启用的
    /// </summary>
    protected Queue m_queue_false;
    /// <summary>
    /// 已启用的
    /// </summary>
    protected List<GameObject> m_queue_true;
    /// <summary>
    /// 最大数量
    /// </summary>
    protected int m_maxCount = 10;
    /// <summary>
    /// 预制体
    /// </summary>
    protected GameObject m_prefab;
    /// <summary>
    /// 对象池名
    /// </summary>
    protected string m_poolName;
    protected const int m_defaultMaxCount = 10;

    protected Transform m_trans;

    public GameObject prefab
    {
        set
        {
            m_prefab = value;
        }
    }

    public int maxCount
    {
        set
        {
            m_maxCount = value;
        }
    }

    public BaseGOPool()

    {
        m_maxCount = m_defaultMaxCount;
        m_queue_false = new Queue();
        m_queue_true = new List<GameObject>();
    }

    public virtual void Init(string poolName, Transform trans)
    {
        m_poolName = poolName;
        m_trans = trans;
    }

    /// <summary>
    /// The lifetime is only checked for being negative, which returns null without touching the
    /// pool. An idle object is reused first. A new one is instantiated from m_prefab only when the
    /// queue is empty, so the prefab must be assigned before that point.
    /// </summary>
    public virtual GameObject Get(Vector3 posint, float lifetime = 1, Transform parant = null)
    {
        if (lifetime < 0)
        {
            //不存在的时间
            return null;
        }
        GameObject t_go;
        if (m_queue_false.Count > 0)
        {
            t_go = m_queue_false.Dequeue() as GameObject;
        }
        else
        {
            t_go = GameObject.Instantiate(m_prefab);
            t_go.SetActive(false);
        }
        // Parenting keeps world position, but the next three lines reset the local transform. The
        // object therefore ends up at the origin of the chosen parent (parant when given,
        // otherwise the pool holder), with no rotation and unit scale.
        t_go.transform.SetParent(parant ?? m_trans, true);
        t_go.transform.localPosition = Vector3.zero;
        t_go.transform.localRotation = Quaternion.identity;
        t_go.transform.localScale = Vector3.one;
        m_queue_true.Add(t_go);
        t_go.SetActive(true);
        return t_go;
    }
    /// <summary>
    /// 包含设置父对象不会出现 Canvas 渲染混乱bug
    /// </summary>
    /// <param name="posint"></param>
    /// <param name="panret"></param>
    /// <param name="lifetime"></param>
    /// <returns></returns>
    public GameObject Get(Vector3 posint, Transform panret, float lifetime)
    {
     var go=   Get(posint,lifetime,panret);
        // Reparents again with the default worldPositionStays of true, after the inner Get has
        // already parented the object to panret.
        go.transform.SetParent(panret);
        return go;
    }


    public virtual void Remove(GameObject obj)
    {

        // Skips objects that are already idle, so returning the same object twice cannot enqueue
        // it twice.
        if (m_queue_false.Contains(obj))
            return;

        m_queue_true.Remove(obj);
        // Uses greater-than, so with the default limit of 10 an eleventh idle object is still
        // kept: the queue count is 10 when it arrives, and only later returns are destroyed.
        if (m_queue_false.Count > m_maxCount)
        {
            GameObject.Destroy(obj);
        }
        else
        {
            m_queue_false.Enqueue(obj);
            obj.SetActive(false);
            obj.transform.position = Vector3.zero;
            obj.transform.SetParent(m_trans);
        }

    }

    public virtual void RemoveAll()
    {
        // Iterates over a copy because each Remove deletes from m_queue_true, and changing a list
        // while a foreach walks it throws.
        GameObject[] t_goArr = new GameObject[m_queue_true.Count];
        m_queue_true.CopyTo(t_goArr);
        foreach (var item in t_goArr)
        {
            Remove(item);
        }
        t_goArr = null;
    }

    /// <summary>
    /// Only drops the queue's references. The idle GameObjects stay in the scene under the holder,
    /// and handed-out objects stay in m_queue_true.
    /// </summary>
    public virtual void Destroy()
    {
        m_queue_false.Clear();
    }

}

/// <summary>
/// 对象池管理器
/// </summary>
public class GOPoolManager : UnityDoDesSingle<GOPoolManager>
{
    private Dictionary<string, BaseGOPool> m_poolDic = new Dictionary<string, BaseGOPool>();

    private Transform m_parentTrans;
    /// <summary>
    /// Creates the shared root under which CreatGOPool places every pool's holder object.
    /// </summary>
    private void Awake()
    {
        m_poolDic = new Dictionary<string, BaseGOPool>();
        GameObject obj = new GameObject("Pool");

        m_parentTrans = obj.transform;
    }

    /// <summary>
    /// 创建对象池
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="poolname"></param>
    /// <returns></returns>

    public T CreatGOPool<T>(string poolname) where T : BaseGOPool, new()
    {
        // A repeated name returns the existing pool cast with as. Asking for a different pool type
        // under a name already taken therefore gives null rather than a new pool.
        if (m_poolDic.ContainsKey(poolname))
        {
            return m_poolDic[poolname] as T;
        }
        GameObject obj = new GameObject(poolname);
        obj.transform.SetParent(m_parentTrans);

        T t_Pool = new T();
        t_Pool.Init(poolname, obj.transform);
        m_poolDic.Add(poolname, t_Pool);
        return t_Pool;
    }

    /// <summary>
    /// 获取对象
    /// </summary>
    /// <param name="poolName"></param>
    /// <param name="position"></param>
    /// <param name="lifeTime"></param>
    /// <param name="parant"></param>
    /// <returns></returns>
    public GameObject GetGo(string poolName, Vector3 position, float lifeTime = 1, Transform parant = null)
    {
        if (m_poolDic.TryGetValue(poolName, out BaseGOPool t_pool))
        {
            return t_pool.Get(position, lifeTime, parant);
        }
        Debug.LogError("出现错误此对象池为空----" + poolName);
        return null;
    }
    /// <summary>
    /// 生成对象到池子
    /// </summary>
    /// <param name="poolName"></param>
    /// <param name="num"></param>
    public void GenerateGo(string poolName, int num = 1)
    {
        if (m_poolDic.TryGetValue(poolName, out BaseGOPool t_pool))
        {
            // Pre-warms the pool by taking num objects and then returning every handed-out object,
            // including any the caller still holds. With the default limit of 10 and num 15 on an
            // empty pool, 11 end up idle and 4 are destroyed.
            for (int i = 0; i < num; i++)
            {
                t_pool.Get(Vector3.zero);
            }
            t_pool.RemoveAll();
        }
    }
    /// <summary>
    /// 移除对象
    /// </summary>
    /// <param name="poolName"></param>
    /// <param name="go"></param>
    public void RemoveGo(string poolName, GameObject go)
    {
        // Unknown pool names are ignored silently here, unlike GetGo, which logs an error.
        if (m_poolDic.TryGetValue(poolName, out BaseGOPool t_pool))
        {
            t_pool.Remove(go);
        }
    }
    public void RemoveAll(string poolName)
    {
        if (m_poolDic.TryGetValue(poolName, out BaseGOPool t_pool))
        {
            t_pool.RemoveAll();
        }
    }

    public void OnDestroy()
    {
        m_poolDic.Clear();
        // Destroying the root also destroys every holder and the idle objects parented under them.
        // Handed-out objects are destroyed only if they are still parented under a holder.
        if (m_parentTrans != null)
            Destroy(m_parentTrans.gameObject);
    }
}
