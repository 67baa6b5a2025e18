// Stand-in for the Facebook plug-in (FacebookCombo and its result classes), written for this project's scripts.
using System;

/// <summary>Never logged in: calls print one line and do nothing else.</summary>
public static class FacebookCombo
{
	public static void init() => Console.WriteLine("facebook: init (not logged in)");
}

/// <summary>The "me" request's result; never filled, as no one logs in.</summary>
public class FacebookMeResult
{
}
