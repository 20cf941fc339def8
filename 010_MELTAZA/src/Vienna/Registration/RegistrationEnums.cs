/*
 * Defines int-backed enums with fixed values: one chooses quitting or warning on expiry, the other
 * names registration validation outcomes.
 */
namespace MELTAZA.Vienna.Registration
{
public enum eOBexpiryFlag : int
{
   eObefQuitOnExpiry = 0,
   eObefWarnOnExpiry = 1,
};

public enum eRegValidationResult : int
{
   eRvrRegistrationOK = 0,
   eRvrRegistrationExpired = 1,
   eRvrRegistrationFailed = 2,
   eRvrRegistrationDSAndAppExpired = 3,
   eRvrRegistrationAppExpired = 4,
   eRvrRegistrationDSExpired = 5
};
}
