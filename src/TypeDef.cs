/*
 * Holds only empty Start and Update methods and no data.
 */
using UnityEngine;

public class TypeDef 
{
    void Start()
    {
    }
    void Update()
    {
    }
}
