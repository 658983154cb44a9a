namespace ASBaseLibrary
{
    /// <summary>
    /// Base of the side-rail anti-sag joints. The host creates the joint class, hands it its joint
    /// object through Joint, then calls CreateObjects.
    /// </summary>
    public abstract class SideAntiSagBase2
    {
        AstSTEELAUTOMATIONLib.Joint m_Joint;

        /// <summary>The host's joint; setting it makes it the joint ConstructionHelpers builds roles on.</summary>
        public AstSTEELAUTOMATIONLib.Joint Joint
        {
            get { return m_Joint; }
            set
            {
                m_Joint = value;
                ConstructionHelpers.Initialise(value);
            }
        }

        /// <summary>Creates the joint's objects.</summary>
        public virtual void CreateObjects()
        {
        }
    }
}
