/*
 * Attribute taking a Type in its constructor, which it discards without storing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute: Attribute {
	public MonoPInvokeCallbackAttribute (Type type) {
	}
}
