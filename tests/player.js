// Signs in, opens the player for a learning event in headless Chromium, and prints the title that
// the framed unit sets once it has run. Usage: node player.js <site> <user> <password> <event id>
const { chromium } = require('playwright-core');
const [site, user, password, eventID] = process.argv.slice(2);
(async () => {
  const browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu',
    '--disable-background-networking', '--disable-component-update', '--disable-sync', '--no-first-run'] });
  try {
    const page = await browser.newPage();
    await page.goto(site + '/WelvaNex/login1.aspx');
    await page.fill('#txtUserName', user);
    await page.fill('#txtPass', password);
    await Promise.all([page.waitForNavigation(), page.click('#Button1')]);
    await page.goto(site + '/WelvaNex/scormPlayer/RunTimePlayer.aspx?evt=' + eventID);
    const frame = page.frame({ name: 'content' });
    await frame.waitForFunction(() => document.title !== '', null, { timeout: 20000 });
    console.log(await frame.title());
  } finally {
    await browser.close();
  }
})().catch(error => { console.error(error); process.exit(1); });
