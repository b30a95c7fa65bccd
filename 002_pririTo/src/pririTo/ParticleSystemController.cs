using UnityEngine;

namespace pririTo
{
	/// <summary>
	/// Particle system controller.
	/// </summary>
	public class ParticleSystemController : Execution 
	{
		/// <summary>
		/// The particle system.
		/// </summary>
		public ParticleSystem particleSystem;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
		{
		    // Falls back to a ParticleSystem on the same object when none is assigned.
		    if (this.particleSystem == null)
		    {
		        this.particleSystem = this.GetComponent<ParticleSystem>();
		    }
		}

		/// <summary>
		/// Execute this instance.
		/// </summary>
		public override void Execute()
        {
            this.Play();
		}

		/// <summary>
		/// Play this instance.
		/// </summary>
		public void Play()
		{
			if (this.particleSystem != null) {
				// true also plays every child particle system.
				this.particleSystem.Play (true);
            }


        }

        /// <summary>
        /// Stop this instance.
        /// </summary>
        public void Stop()
        {
            if (this.particleSystem != null) {
                // true also stops every child particle system.
                this.particleSystem.Stop (true);
            }

        }

    }//■ class
}//■ namespace
