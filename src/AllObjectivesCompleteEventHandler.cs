/*
 * Declares a void event-handler delegate taking a sender object and plain EventArgs.
 */
using System;

public delegate void AllObjectivesCompleteEventHandler(object sender, EventArgs e);
