/*
 * Holds one ground surface entry: it pairs a PhysicMaterial with its tyre-mark renderer, particle
 * emitter, surface type, grip and drag, and GroundMaterialManager matches entries by that
 * material.
 */
using System;
using UnityEngine;

[Serializable]
public class GroundMaterial 
{
    
        public enum SurfaceType
        {
            Hard = 0,
            Soft = 1,
        }

        public PhysicMaterial physicMaterial;
        public TireMarksRenderer marksRenderer;
        public TireParticleEmitter particleEmitter;
        public SurfaceType surfaceType = SurfaceType.Hard;
        public float grip = 1;
        public float drag = 0.1f;
}
