/*
 * Wraps a value in a class instance so that every holder sees reassignments of Value.
 */
using System;

[Serializable]
public class ReferenceContainer<T> {
	public ReferenceContainer (T item) {
		this.Value = item;
	}
	public T Value { get; set; }
	public override string ToString () {
		return Custom.ToString(Value, false, false);
	}
}
