/*
 * Places a set of particles at one start point, one per target position, and keeps a note pairing
 * each particle with its target. Spawn clears the system, builds the particles, fills the shared
 * data object, then hands the particles to the system. An on-screen button calls Spawn. Start must
 * have cached the particle system before Spawn runs.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class Cyvotor_FllowParticleSystem : MonoBehaviour {
	private ParticleSystem particle;
	private FllowParticleData fllowParticleData = new FllowParticleData();
	private Vector3 spawnPoint = Vector3.zero;

	void Start () {
		particle = GetComponent<ParticleSystem>();
	}

	void Update () {
		
	}

	public void Spawn(Vector3 startPoint, Vector3 [] targetPositions)
	{
		particle.Clear ();

		ParticleSystem.Particle [] newParticles = new ParticleSystem.Particle[targetPositions.Length];
		fllowParticleData.particleNotes = new ParticleNote[targetPositions.Length];
		for (int i = 0; i < targetPositions.Length; i++) {

			Vector3 targetPostition = targetPositions [i];

			ParticleSystem.Particle newParticle = newParticles [i];
			newParticle.position = startPoint;
			newParticles [i] = newParticle;

			fllowParticleData.particleNotes [i] = new ParticleNote (newParticle, targetPostition);
			// This is set inside the loop, so an empty target array leaves the previous start
			// point in place and an empty note array.
			fllowParticleData.startPoint = startPoint;
		}

		particle.SetParticles (newParticles, newParticles.Length);
	}

	public class FllowParticleData
	{
		public Vector3 startPoint;
		public ParticleNote [] particleNotes;
	}

	public class ParticleNote
	{
		public ParticleSystem.Particle particle;
		public Vector3 targetPosition;
		public ParticleNote(ParticleSystem.Particle setParticle, Vector3 setPosition)
		{
			particle = setParticle;
			targetPosition = setPosition;
		}
	}

	void OnGUI()
	{
		if (GUILayout.Button ("SetParticle!")) {
			// A new Vector3[4] holds four zero vectors, so this spawns four particles, all aimed
			// at the origin.
			Spawn (spawnPoint, new Vector3[4]);
		}
	}
}
