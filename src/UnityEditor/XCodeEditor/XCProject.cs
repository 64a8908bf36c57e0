/*
 * Declares path-tree kinds for project file entries and three system capability kinds: payment,
 * push notifications and cloud storage.
 */
using System.Xml.Serialization;
using LitJson;
using UnityEditor ;
using PlistCS;

namespace UnityEditor.XCodeEditor {
	public enum TreeEnum {
		ABSOLUTE,
		GROUP,
		BUILT_PRODUCTS_DIR,
		DEVELOPER_DIR,
		SDKROOT,
		SOURCE_ROOT
	}

	public enum XCProjectSystemCapabilitiesType {
		XCProjectSystemCapabilitiesTypeApplePay,
		XCProjectSystemCapabilitiesTypeApplePush,
		XCProjectSystemCapabilitiesTypeAppleiCloud
	}

}
