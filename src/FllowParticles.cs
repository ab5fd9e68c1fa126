/*
 * Flies groups of pooled particle notes from one spawn point to a list of targets. Spawn plays a
 * sound and, for each target, takes a hidden note or clones the particleNote template; it then
 * records the group in showFllowParticlesList. Update moves every note along a curve for half a
 * second. Once all of a group's notes have stopped and a second has passed since spawning, Update
 * returns those notes to the hidden pool. Awake sets the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FllowParticles : MonoBehaviour {

    static FllowParticles _inter;
    public static FllowParticles inter{
        get {return _inter;}
    }

    public Transform particleNote;

    /// <summary>
    /// Notes ready for reuse; Start puts the disabled template here first.
    /// </summary>
    List<Transform> hideParticleNotes = new List<Transform>();
    public List<ShowFllowParticles> showFllowParticlesList = new List<ShowFllowParticles>();

    public AudioClip spawnClip;

    private void Awake()
    {
        _inter = this;
    }

    // Use this for initialization
    void Start () {
        hideParticleNotes.Add(particleNote);
        particleNote.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        if (showFllowParticlesList.Count > 0)
        {
            for (int fllowIndex = 0; fllowIndex < showFllowParticlesList.Count; fllowIndex++)
            {
                ShowFllowParticles showFllowParticles = showFllowParticlesList[fllowIndex];
                for (int moveNoteIndex = 0; moveNoteIndex < showFllowParticles.moveNotes.Count; moveNoteIndex++)
                {
                    MoveNote move = showFllowParticles.moveNotes[moveNoteIndex];
                    Vector3 currentPositon = move.note.transform.position;
                    Vector3 targetPositon = move.targetPosition;
                    // Unity's Vector3 equality is approximate, so a note that ends within a tiny
                    // distance of its target counts as stopped.
                    if (currentPositon == targetPositon)
                    {
                        move.isStop = true;
                    }
                    else
                    {
                        // value is 0 only before a note's first step, so its trail is cleared once
                        // per flight. This erases the streak left from where the pooled note last
                        // was.
                        if (move.value <= 0)
                        {
                            move.note.GetComponent<TrailRenderer>().Clear();
                        }
                        // Progress grows by twice the frame time and is clamped to 1, so a flight
                        // lasts 0.5 seconds, about 30 frames at 60 fps.
                        move.value += Time.deltaTime * 2;
                        move.value = move.value > 1 ? 1 : move.value;
                        // The curve helper is given the start, the target, 1.2 times the note's
                        // random sign and the progress. Only x and y come from it; z moves
                        // linearly from the spawn depth to the target depth.
                        Vector2 worldPoint = Cyvotor_Curve.GetSpiral2DPointAtTime(move.pointPosition,move.targetPosition,1.2f * move.dir,move.value);
                        move.note.transform.position = new Vector3(worldPoint.x, worldPoint.y, Mathf.Lerp(move.pointPosition.z, targetPositon.z, move.value));
                    }
                }

                // noteTime is the spawn time, so a group is removed only when every note has
                // stopped and at least one second has passed since Spawn.
                if (showFllowParticles.isOver && Time.time - showFllowParticles.noteTime >= 1)
                {
                    RemoveShowFllowParticle(showFllowParticles);
                }
            }
        }
    }

    public ShowFllowParticles Spawn(Vector3 spawnPosition, List<Vector3> targetVectors)
    {
        List<MoveNote> moveNotes = new List<MoveNote>();

        Cyvotor_AudioManager.inter.Play(spawnClip);

        for (int i = 0; i < targetVectors.Count; i++)
        {
            MoveNote newMoveNote = new MoveNote();
            Transform newParticleTrans = null;
            if (hideParticleNotes.Count > 0)
            {
                newParticleTrans = hideParticleNotes[0];
                newParticleTrans.gameObject.SetActive(true);
                hideParticleNotes.Remove(newParticleTrans);
            }
            if (newParticleTrans == null)
            {
                GameObject newGameObject = GameObject.Instantiate(particleNote.gameObject, this.transform);
                newParticleTrans = newGameObject.transform;
            }
            // Every note starts at the spawn point and is named after its index within this group.
            newParticleTrans.transform.position = spawnPosition;
            newParticleTrans.name = "ParticleNote:" + i;
            newMoveNote.note = newParticleTrans;
            newMoveNote.targetPosition = targetVectors[i];
            newMoveNote.pointPosition = spawnPosition;

            // Each note gets its own random sign, -1 or 1, which flips the curve argument in
            // Update.
            int[] dirs = { -1, 1 };
            newMoveNote.dir = dirs[UnityEngine.Random.Range(0, dirs.Length)];
            moveNotes.Add(newMoveNote);
        }

        ShowFllowParticles newFllow = new ShowFllowParticles();
        newFllow.moveNotes.AddRange(moveNotes);
        newFllow.noteTime = Time.time;
        newFllow.waitTime = 1;
        newFllow.isShow = true;
        showFllowParticlesList.Add(newFllow);
        return newFllow;
    }

    void HideParticle(Transform hideTran)
    {
        // Clears every child particle system before pooling the transform, but leaves the object
        // active.
        ParticleSystem[] systems = hideTran.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < systems.Length; i++)
        {
            systems[i].Clear();
        }
        hideParticleNotes.Add(hideTran);
    }

    void RemoveShowFllowParticle(ShowFllowParticles fllowParticles)
    {
        // Notes are disabled and pooled without clearing their particle systems; their trails are
        // cleared at the start of their next flight.
        for (int i = 0; i < fllowParticles.moveNotes.Count; i++)
        {
            Transform particleTrans = fllowParticles.moveNotes[i].note.transform;
            particleTrans.gameObject.SetActive(false);
            hideParticleNotes.Add(particleTrans);
        }
        if(showFllowParticlesList.Contains(fllowParticles))
        {
            showFllowParticlesList.Remove(fllowParticles);
        }
    }

    [Serializable]
    public class ShowFllowParticles
    {
        public bool isShow;
        public float waitTime;
        public float noteTime;

        public List<MoveNote> moveNotes = new List<MoveNote>();

        /// <summary>
        /// True only if the group has at least one note and every note is marked stopped. An empty
        /// group reports false, so Update never removes it.
        /// </summary>
        public bool isOver {
            get
            {
                bool isCanHide = true;
                if (moveNotes.Count <= 0)
                {
                    return false;
                }
                for (int i = 0; i < moveNotes.Count; i++)
                {
                    if (!moveNotes[i].isStop)
                    {
                        isCanHide = false;
                        break;
                    }
                }
                return isCanHide;
            }
        }


    }

    [Serializable]
    public class MoveNote
    {
        public Transform note;
        public Vector3 targetPosition;
        public Vector3 pointPosition;
        public float value = 0;
        public bool isStop = false;
        public int dir = 1;
    }
    
}
