/*
 * Holds a success flag together with a message string.
 */
using UnityEngine;

public class Status {

	public bool status;
	public string Message;
}
