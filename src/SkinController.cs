/*
 * Swaps the material on the skinned mesh of the direct child named char01. Start sets it to
 * original, and the change methods switch it to one of three other materials.
 */
using UnityEngine;

public class SkinController : MonoBehaviour
{
    private Transform current;
    private GameObject child;

    public Material original;
    public Material mat1;
    public Material mat2;
    public Material mat3;
    private SkinnedMeshRenderer smr;

    // Start is called before the first frame update
    void Start()
    {
        current = GetComponent<Transform>();
        foreach (Transform child1 in current)
        {
            if (child1.name == "char01")
            {
                child = child1.gameObject;
            }
        }

        smr = child.GetComponent<SkinnedMeshRenderer>();
        // Assigning sharedMaterial changes which material asset the renderer uses without making a
        // per-renderer copy.
        smr.sharedMaterial = original;
    }

    /// <summary>
    /// These methods need Start to have run first, since smr is set there.
    /// </summary>
    public void changeToSoldier()
    {
        smr.sharedMaterial = mat1;
    }

    public void changeToDoctor()
    {
        smr.sharedMaterial = mat2;
    }

    public void changeToAssassin()
    {
        smr.sharedMaterial = mat3;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
