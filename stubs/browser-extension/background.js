// Stand-in for the browser's automation extension, outside code that can't be had here. It
// connects to its native messaging host and runs each request that the host relays in the active
// tab of the last focused window, finding the element by the request's XPath.
function connect() {
  const port = chrome.runtime.connectNative('com.renlato.nativebrowser');
  port.onMessage.addListener(async request => {
    let answer;
    try {
      answer = await run(request);
    } catch (error) {
      answer = { Status: 'failure', Result: String(error.message || error) };
    }
    port.postMessage({ Id: request.Id, ...answer });
  });
  port.onDisconnect.addListener(() => setTimeout(connect, 1000));
}

async function run(request) {
  if (request.Method === 'NavigateToPageDownloadShelf') {
    await chrome.downloads.setUiOptions({ enabled: false });
    return { Status: 'success', Result: 'true' };
  }
  const [tab] = await chrome.tabs.query({ active: true, lastFocusedWindow: true });
  const [frame] = await chrome.scripting.executeScript({ target: { tabId: tab.id }, func: inPage, args: [request] });
  return frame.result;
}

// Runs inside the page, so it uses nothing from outside itself.
function inPage(request) {
  const element = document.evaluate(request.XPath, document, null, XPathResult.FIRST_ORDERED_NODE_TYPE, null).singleNodeValue;
  if (!element) {
    return { Status: 'failure', Result: 'Element not found!' };
  }
  const rules = request.SelectionRules, value = request.Value;
  // An attribute or property: the property where the element has one, as it holds the current state.
  const read = (node, name) => String((name in node ? node[name] : node.getAttribute(name)) ?? '');
  const fire = () => ['input', 'change'].forEach(type => element.dispatchEvent(new Event(type, { bubbles: true })));
  let result = '';
  switch (request.Method) {
    case 'IsVisible':
      result = element.checkVisibility({ visibilityProperty: true });
      break;
    case 'GetElementSize': {
      const box = element.getBoundingClientRect();
      result = [box.left, box.top, box.width, box.height, screenX + outerWidth - innerWidth,
        screenY + outerHeight - innerHeight, devicePixelRatio].join('@@$@@');
      break;
    }
    case 'GetElementText':
    case 'GetInnerText':
      result = element.innerText;
      break;
    case 'GetElementAttribute':
      result = read(element, rules);
      break;
    case 'DesktopGetTable':
      result = element.outerHTML;
      break;
    case 'GetCurrentToggleState':
      result = element.checked ? 'True' : 'False';
      break;
    case 'ApplyToggleState':
      if (element.checked !== (rules === 'Check')) element.click();
      break;
    case 'GetDropdownOptions':
      result = [...element.options].map(option => read(option, value)).join('@*@');
      break;
    case 'SetDropdownOption':
      element.selectedIndex = rules === 'Select By Index' ? Number(value)
        : [...element.options].findIndex(option => (rules === 'Select By Value' ? option.value : option.text) === value);
      fire();
      break;
    case 'SetInnerTextCode':
      element.value = (rules === 'Yes' ? '' : element.value) + value;
      fire();
      break;
    case 'ClearInnerTextCode':
      element.value = '';
      fire();
      break;
    case 'SimulateClick':
      element.focus();
      element.click();
      break;
    case 'LeftClick':
      if (value === 'New Window') result = element.href;
      else element.click();
      break;
    case 'SimulateHover':
      element.dispatchEvent(new MouseEvent('mouseover', { bubbles: true }));
      element.dispatchEvent(new MouseEvent('mouseenter'));
      break;
    case 'ScrollToWebElement':
      element.scrollIntoView();
      break;
    default:
      return { Status: 'failure', Result: `Unknown method ${request.Method}` };
  }
  return { Status: 'success', Result: String(result) };
}

connect();
