using System;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Used to hold data from the JobTypeManager and
    /// the return from the JobType DLL's GetB1JobType
    /// function.
    /// </summary>
    public class B1JobType
    {
        /// <summary>
        /// Defines if the JobType is Myo or non myo.
        /// </summary>
        private string b1JobTypeCode = string.Empty;

        /// <summary>
        /// Defines Level.
        /// </summary>
        private string b1Level = string.Empty;

        /// <summary>
        /// Defines System Type.
        /// </summary>
        private string b1SystemType = string.Empty;

        /// <summary>
        /// Defines Socket Supply.
        /// </summary>
        private string b1SocketSupply = string.Empty;

        /// <summary>
        /// Defines Cosmesis Supply.
        /// </summary>
        private string b1CosmesisSupply = string.Empty;

        /// <summary>
        /// Defines Seating Supply.
        /// </summary>
        private string b1SeatingSupply = string.Empty;

        /// <summary>
        /// Main constructor.
        /// </summary>
        public B1JobType()
        {
        }

        /// <summary>
        /// Gets or sets the B1 job type code.
        /// </summary>
        /// <value>The B1 job type code.</value>
         public string B1JobTypeCode
        {
            get { return b1JobTypeCode; }
            set { b1JobTypeCode = value; }
        }

         /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>The level.</value>
        public string B1Level
        {
            get { return b1Level; }
            set { b1Level = value; }
        }

        /// <summary>
        /// Gets or sets System Type.
        /// </summary>
        /// <value>The System Type.</value>
        public string B1SystemType
        {
            get { return b1SystemType; }
            set { b1SystemType = value; }
        }

        /// <summary>
        /// Gets or sets Socket Supply.
        /// </summary>
        /// <value>The Socket Supply.</value>
        public string B1SocketSupply
        {
            get { return b1SocketSupply; }
            set { b1SocketSupply = value; }
        }

        /// <summary>
        /// Gets or sets Cosmesis Supply.
        /// </summary>
        /// <value>The Cosmesis Supply.</value>
        public string B1CosmesisSupply
        {
            get { return b1CosmesisSupply; }
            set { b1CosmesisSupply = value; }
        }

        /// <summary>
        /// Gets or sets Seating Supply.
        /// </summary>
        /// <value>The Seating Supply.</value>
        public string B1SeatingSupply
        {
            get { return b1SeatingSupply; }
            set { b1SeatingSupply = value; }
        }

        /// <summary>
        /// Determines if this instance is empty.
        /// </summary>
        ///	<returns>
        ///	true - if all values are empty
        ///	false - if any of the values are not empty
        /// </returns>
        public bool IsEmpty
        {
            get
            {
                // Treats null and empty alike for all six parts.
                return (
					string.IsNullOrEmpty(this.B1CosmesisSupply) &&
                    string.IsNullOrEmpty(this.B1JobTypeCode) &&
                    string.IsNullOrEmpty(this.B1Level) && 
                    string.IsNullOrEmpty(this.B1SeatingSupply) &&
                    string.IsNullOrEmpty(this.B1SocketSupply) &&
                    string.IsNullOrEmpty(this.B1SystemType) );
            }
        }

        public override string ToString()
        {
        	// The parts are joined by '-' in a fixed order; seating supply is not included.
        	// Example: "M-2-A-B-C".
        	return this.B1JobTypeCode + "-" + this.B1Level + "-" + this.B1SystemType + "-" + this.B1SocketSupply + "-" + this.B1CosmesisSupply;
        }

        /// <summary>
        /// Code and level must match exactly. For system type, socket supply and cosmesis supply,
        /// an empty or null value matches "NA". Seating supply is not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj is B1JobType)
            {
                B1JobType secondJobType = (B1JobType)obj;

                // Example: SystemType "" equals "NA", but "NA" does not equal "X".
                if (this.B1JobTypeCode == secondJobType.B1JobTypeCode &&
                    this.B1Level == secondJobType.B1Level &&
                    (this.B1SystemType == secondJobType.B1SystemType ||
                    (string.IsNullOrEmpty(this.B1SystemType) && secondJobType.B1SystemType == "NA") ||
                    (string.IsNullOrEmpty(secondJobType.B1SystemType) && this.B1SystemType == "NA")) &&
                    (this.B1SocketSupply == secondJobType.B1SocketSupply ||
                    (string.IsNullOrEmpty(this.B1SocketSupply) && secondJobType.B1SocketSupply == "NA") ||
                    (string.IsNullOrEmpty(secondJobType.B1SocketSupply) && this.B1SocketSupply == "NA")) &&
                    (this.B1CosmesisSupply == secondJobType.B1CosmesisSupply ||
                    (string.IsNullOrEmpty(this.B1CosmesisSupply) && secondJobType.B1CosmesisSupply == "NA") ||
                    (string.IsNullOrEmpty(secondJobType.B1CosmesisSupply) && this.B1CosmesisSupply == "NA")))
                {
                    return true;
                }
                else
                {
                    return false;
                }               
            }
            return false;
        }
    }
}
