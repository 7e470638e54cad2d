/*
 * Holds the list of past game Result entries as a serializable Persistent object, reporting
 * version 100 and naming the file it is stored in.
 */
using System;
using System.Collections.Generic;
using PersistentObjects;

namespace Torbevik
{
    [Serializable()]
    class Results : Persistent
    {
        List<Result> resultsList = new List<Result>();
        public List<Result> ResultsList
        {
            get { return resultsList; }
        }
        public Results() : base() { }
        public override int CurrentVersion()
        {
            return 100;
        }
        public static string Filename()
        {
            return "pastgames.bin";
        }
    }
}
