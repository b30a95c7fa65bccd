/*
 * Graph action that calls a named method on the scripts of the agent's GameObject through Unity's
 * SendMessage, optionally passing one stored value picked by a type selector, then ends.
 */
using System;
using NodeCanvas.Variables;
using UnityEngine;
using pririTo;

namespace NodeCanvas.Actions
{
    [Task.AgentType(typeof(Transform))]
    [Description("SendMessage to the agent with System paramter")]
    public class DispatchMessage : ActionTask
    {

        public string methodName;
        public Enums.SystemType parameterType;

        /// <summary>
        /// Only the field that matches parameterType is sent. The other fields stay serialized but
        /// are ignored.
        /// </summary>
        [SerializeField]
        private int intParam;
        [SerializeField]
        private float floatParam;
        [SerializeField]
        private string stringParam;
        [SerializeField]
        private bool boolParam;
        [SerializeField]
        private UnityEngine.Object objectParam;

        protected override string info
        {
            get { return "Message " + methodName; }
        }

        protected override void OnExecute()
        {
            // Each branch also requires the agent's GameObject to be active in the hierarchy. If
            // it is inactive, nothing is sent.
            if (parameterType == Enums.SystemType.None && agent.gameObject.activeInHierarchy)
                agent.SendMessage(methodName);

            if (parameterType == Enums.SystemType.Int && agent.gameObject.activeInHierarchy)
                agent.SendMessage(methodName, intParam);

            if (parameterType == Enums.SystemType.Float && agent.gameObject.activeInHierarchy)
                agent.SendMessage(methodName, floatParam);

            if (parameterType == Enums.SystemType.String && agent.gameObject.activeInHierarchy)
                agent.SendMessage(methodName, stringParam);

            if (parameterType == Enums.SystemType.Bool && agent.gameObject.activeInHierarchy)
                agent.SendMessage(methodName, boolParam);

            if (parameterType == Enums.SystemType.Object && agent.gameObject.activeInHierarchy)
                agent.SendMessage(methodName, objectParam);

            // Reached on every path, including an inactive object or a type that matches none of
            // these six.
            EndAction();
        }
    }
}
