/*
 * Bundles a proxy slot with its mesh combine instances and slots.
 */
using UnityEngine;
using System.Collections.Generic;


namespace DragonBones
{
    public struct CombineMeshInfo
    {
        public UnitySlot proxySlot;
        public List<CombineInstance> combines;
        public List<UnitySlot> slots;
    }
}
