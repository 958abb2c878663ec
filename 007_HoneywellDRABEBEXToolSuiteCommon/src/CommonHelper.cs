/*
 * Builds the fixed lists of tool descriptors that a dashboard shows, grouped into design,
 * estimation and configuration categories. Each entry pairs a stable identifier and an internal
 * name with display text and a description looked up in the supplied string localizer, plus a
 * relative page path and a development server address. Every entry is created with Enable set to
 * false, so turning a tool on has to happen on the returned list. Each call builds new lists, so a
 * caller can change one without affecting later calls.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Microsoft.Extensions.Localization;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.CommonUtility
{
    public static class CommonHelper
    {
        /// <summary>
        /// Returns seven design calculators in a fixed order. The localizer is indexed for every
        /// entry, so it must not be null.
        /// </summary>
        public static List<Tool> GetDesignToolDashboardDisplayInfo(IStringLocalizer Localizer)
        {
            // Each entry makes two localizer lookups under a shared key prefix: the bare key gives
            // the display name and the same key plus ".description" gives the description.
            List<Tool> lstTools = new()
            {
                new ()
                {
                    // ToolId casing is not uniform (for example "Battery", "dBLoss" and
                    // "soundPressureLoss"), so code that matches on these identifiers must use the
                    // exact spelling or compare without regard to case.
                    ToolId = "Battery",
                    ToolName="Battery Calculator",
                    DisplayName =Localizer["project-builder.battery_calculator"].Value??"",
                    Description = Localizer["project-builder.battery_calculator.description"].Value??"",
                    ElectronPath= "../battery-calculator/index.html",
                    DevPath= "http://localhost:4100/",
                    Enable=false
                },
                new ()
                {
                    ToolId ="VoltageDrop",
                    ToolName="Voltage Drop Calculator",
                    DisplayName =Localizer["project-builder.voltage_drop_calculator"].Value??"",
                    Description = Localizer["project-builder.voltage_drop_calculator.description"].Value??"",
                    ElectronPath= "../voltage-drop-calculator/index.html",
                    DevPath= "http://localhost:4300/",
                    Enable=false
                },

                new ()
                {
                     ToolId ="dBLoss",
                     ToolName="DBLoss Calculator",
                     DisplayName =Localizer["project-builder.dbloss_calculator"].Value??"",
                     Description = Localizer["project-builder.dbloss_calculator.description"].Value??"",
                     ElectronPath= "../dBLoss-calculator/index.html",
                     DevPath= "http://localhost:4400/",
                     Enable=false
                },

                new ()
                {
                     ToolId ="soundPressureLoss",
                     ToolName="Sound Pressure Loss Calculator",
                     DisplayName =Localizer["project-builder.sound_pressure_loss_calculator"].Value??"",
                     Description = Localizer["project-builder.sound_pressure_loss_calculator.description"].Value??"",
                     ElectronPath= "../sound-pressure-loss-calculator/index.html",
                     DevPath= "http://localhost:4600/",
                     Enable=false
                },
                new ()
                {
                    ToolId ="SBUS",
                    ToolName="SBUS Bandwidth Calculator",
                    DisplayName =Localizer["project-builder.sbus_bandwidth_calculator"].Value??"",
                    Description = Localizer["project-builder.sbus_bandwidth_calculator.description"].Value??"",
                    ElectronPath= "../sbus-calculator/index.html",
                    DevPath= "http://localhost:4800/",
                    Enable=false
                },
                new ()
                {
                    ToolId ="Strobe",
                    ToolName="Strobe Calculator",
                    DisplayName =Localizer["project-builder.strobe_calculator"].Value??"",
                    Description = Localizer["project-builder.strobe_calculator.description"].Value??"",
                    ElectronPath= "../strobe-calculator/index.html",
                    DevPath= "http://localhost:4900/",
                    Enable=false
                },
                new ()
                {
                    ToolId ="VAD",
                    ToolName="Visual Alarm Device Selection Tool",
                    DisplayName =Localizer["project-builder.visual_alarm_device_selection_tool"].Value??"",
                    Description = Localizer["project-builder.visual_alarm_device_selection_tool.description"].Value??"",
                    ElectronPath= "../vadselection-tool/index.html",
                    DevPath= "http://localhost:4010/",
                    Enable=false
                }
            };
            return lstTools;
        }

        /// <summary>
        /// Uses the same entry pattern as the design list but returns only one tool for the
        /// estimation category.
        /// </summary>
        public static List<Tool> GetEstimationToolDetails(IStringLocalizer Localizer)
        {
            List<Tool> lstTools = new()
            {
                new ()
                {
                    ToolId = "Configurator",
                    ToolName = "Configurator Tool",
                    DisplayName = Localizer["project-builder.configurator_tool"].Value??"",
                    Description = Localizer["project-builder.configurator_tool.description"].Value??"",
                    ElectronPath= "../configurator-tool/index.html",
                    DevPath= "http://localhost:4700/",
                    Enable = false
                }
            };
            return lstTools;
        }

        /// <summary>
        /// Returns a new empty list rather than null, so callers can iterate the configuration
        /// category without a null check.
        /// </summary>
        public static List<Tool> GetConfigurationToolDetails()
        {
            return new List<Tool>();


        }
    }
}
