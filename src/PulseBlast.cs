/*
 * Pushes any collider tagged Tier1 that enters this trigger straight away from this object,
 * through both its Rigidbody and its NavMeshAgent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PulseBlast : MonoBehaviour {
	public float speed = 5f;
	List < ParticleCollisionEvent > collisionEvents;
	private void Start () {
		collisionEvents = new List < ParticleCollisionEvent > ();
	}

	void Update () {

	}
	private void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Tier1")) {
			Rigidbody rb = other.GetComponent < Rigidbody > ();
			NavMeshAgent agent = other.GetComponent < NavMeshAgent > ();
			Debug.Log (agent);
			Vector3 dir = other.transform.position - transform.position;
			// Normalizing makes the push depend only on speed, not on how far the target is from
			// the centre.
			dir.Normalize ();
			rb.AddForce (dir * speed);
			// The agent's velocity is replaced with the unit direction, so it drifts away at one
			// unit per second.
			agent.velocity = dir;
		}
	}
}
