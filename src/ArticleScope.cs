/*
 * Serializable float interval with inclusive bounds; the one-argument constructor makes a single
 * point, so Range always returns that value.
 */
using UnityEngine;

[System.Serializable]
public struct ArticleScope
{
    public float startScope;
    public float endScope;

    public ArticleScope(float startScope, float endScope)
    {
        this.endScope = endScope;
        this.startScope = startScope;
    }
    public ArticleScope(float Scope)
    {
        this.endScope = Scope;
        this.startScope = Scope;
    }

    public bool Contain(float num)
    {
        return num <= endScope && num >= startScope;
    }
    /// <summary>
    /// 随机区间内的时间
    /// </summary>
    public float Range()
    {
        Debug.Log(string.Format("startScope{0}endScope{1}", startScope, endScope));
        // Bounds are ordered before sampling, so (30, 20) samples between 20 and 30.
        return Random.Range(startScope>= endScope ? endScope : startScope, startScope >= endScope? startScope : endScope);
    }
}
