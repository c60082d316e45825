/*
 * Message payload carrying a text reason and an arbitrary context object, both settable after
 * construction.
 */
using UnityEngine;

public class ExampleMessage {
	public ExampleMessage(string crazyReason, object someImportantContext){
		CrazyReason = crazyReason;
		SomeImportantContext = someImportantContext;
	}
	
	public string CrazyReason{get;set;}
	public object SomeImportantContext{get;set;}
}
