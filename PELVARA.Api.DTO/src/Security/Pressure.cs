namespace PELVARA.Api.DTO.Security {
    /// <summary>
    /// Represents the different pressure levels a server can have.
    /// Please take a look at the playbook that has been created. This is based
    /// on how long the git revision and app version has been deprecated.
    /// </summary>
    public enum Pressure {
        /// <summary>
        /// Values rise with pressure, so levels can be compared numerically.
        /// </summary>
        LOW = 0,
        /// <summary>
        /// The medium pressure levels is warnings to the user to upgrade
        ///
        /// </summary>
        MEDIUM = 1,
        /// <summary>
        /// HIGH is between the upgrade warning at MEDIUM and blocking at VERY_HIGH.
        /// </summary>
        HIGH = 2,
        /// <summary>
        /// The very high, is set based on how outdated the application is. Each app has it's own
        /// "deprecated" level set. When that is hit, we start blocking the users from using the application
        ///
        /// </summary>
        VERY_HIGH = 3,
        // The app's names for the levels, ordered from no pressure upwards.
        NoPressure = LOW,
        LowPressure = MEDIUM,
        MediumPressure = HIGH,
        HighPressure = VERY_HIGH
    }
}
