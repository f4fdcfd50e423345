/*
 * Holds one placed resource instance: its DNA, two positions and an age.
 */
using UnityEngine;

namespace Gaia
{
    public struct ProtoDNAInst
    {
        public ResourceProtoDNA dna;
        public Vector3 locationWU;
        public Vector3 locationTU;
        public int age;
    }
}
