// Stand-in for UnityEngine.AI.NavMeshAgent: no navmesh; each Update moves the transform straight toward the destination at speed.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        [NonSerialized] private bool stopped;
        [NonSerialized] private bool pathSet;
        [NonSerialized] private Vector3 target;
        [NonSerialized] private Vector3 m_Velocity;

        public Vector3 destination
        {
            get { return pathSet ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            pathSet = true;
            return true;
        }

        public bool isStopped { get { return stopped; } set { stopped = value; } }
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        /// <summary>
        /// This stub moves in a straight line at full speed, ignoring angularSpeed and obstacles; a
        /// real agent follows a navmesh path with acceleration.
        /// </summary>
        private void Update()
        {
            if (!pathSet || stopped || Time.deltaTime <= 0f) { m_Velocity = Vector3.zero; return; }
            Vector3 pos = transform.position;
            float step = Mathf.Min(speed * Time.deltaTime, Mathf.Max(0f, Vector3.Distance(pos, target) - stoppingDistance));
            Vector3 next = Vector3.MoveTowards(pos, target, step);
            m_Velocity = (next - pos) / Time.deltaTime;
            transform.position = next;
        }
    }
}
