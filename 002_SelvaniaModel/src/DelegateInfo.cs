/*
 * Pairs a name with any delegate and an object array of arguments; nothing here checks that Args
 * fits the delegate's parameters.
 */
using System;

namespace Selvania.Model
{
    public class DelegateInfo
    {
        private string name;
        private Delegate task;
        private object[] args;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public Delegate Task
        {
            get { return task; }
            set { task = value; }
        }


        public object[] Args
        {
            get { return args; }
            set { args = value; }
        }


    }
}
